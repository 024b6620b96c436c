// Stand-in of the CAD host's .NET API (not the real product): a layer.
using Autodesk.AutoCAD.Colors;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A layer with its colour and plot setting.
    /// </summary>
    public class LayerTableRecord : SymbolTableRecord
    {
        public Color Color { get; set; } = Color.FromColorIndex(ColorMethod.ByAci, 7);
        public bool IsPlottable { get; set; } = true;
    }
}
