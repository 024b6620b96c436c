// Stand-in of the CAD host's .NET API (not the real product): the table of layers.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// The drawing's layers.
    /// </summary>
    public class LayerTable : SymbolTable
    {
    }
}
