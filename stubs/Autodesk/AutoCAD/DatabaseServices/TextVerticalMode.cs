// Stand-in of the CAD host's .NET API (not the real product): vertical text modes.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Vertical placement of a single-line text.
    /// </summary>
    public enum TextVerticalMode
    {
        TextBase = 0,
    }
}
