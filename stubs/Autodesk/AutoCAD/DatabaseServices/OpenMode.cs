// Stand-in of the CAD host's .NET API (not the real product): how an object is opened.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// How a transaction opens an object; the stand-in hands out the live object either way.
    /// </summary>
    public enum OpenMode
    {
        ForRead = 0,
        ForWrite = 1,
    }
}
