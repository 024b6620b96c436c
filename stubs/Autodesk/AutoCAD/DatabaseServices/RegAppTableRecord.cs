// Stand-in of the CAD host's .NET API (not the real product): a registered application name.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// An application name that extended data may be stored under.
    /// </summary>
    public class RegAppTableRecord : SymbolTableRecord
    {
    }
}
