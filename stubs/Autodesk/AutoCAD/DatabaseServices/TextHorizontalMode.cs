// Stand-in of the CAD host's .NET API (not the real product): horizontal text modes.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Horizontal placement of a single-line text.
    /// </summary>
    public enum TextHorizontalMode
    {
        TextLeft = 0,
    }
}
