// Stand-in of the CAD host's .NET API (not the real product): a colour.
namespace Autodesk.AutoCAD.Colors
{
    /// <summary>
    /// A colour given by its index in the colour table.
    /// </summary>
    public sealed class Color
    {
        Color(short colorIndex)
        {
            ColorIndex = colorIndex;
        }

        public short ColorIndex { get; }

        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) => new Color(colorIndex);
    }
}
