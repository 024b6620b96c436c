// Stand-in of the CAD host's .NET API (not the real product): a list of objects.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A list of objects; the plug-in only names the type.
    /// </summary>
    public class DBObjectCollection
    {
    }
}
