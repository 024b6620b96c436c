// Stand-in of the CAD host's .NET API (not the real product): the table of registered application names of extended data.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// The drawing's registered application names of extended data.
    /// </summary>
    public class RegAppTable : SymbolTable
    {
    }
}
