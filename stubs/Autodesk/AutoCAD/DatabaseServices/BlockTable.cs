// Stand-in of the CAD host's .NET API (not the real product): the table of block definitions; model space is the one named *Model_Space.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// The drawing's block definitions; model space is the one named *Model_Space.
    /// </summary>
    public class BlockTable : SymbolTable
    {
    }
}
