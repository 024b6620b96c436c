// Stand-in of the CAD host's .NET API (not the real product): line spacing styles.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// How the lines of a multiline text are spaced.
    /// </summary>
    public enum LineSpacingStyle
    {
        AtLeast = 1,
    }
}
