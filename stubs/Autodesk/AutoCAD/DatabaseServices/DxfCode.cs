// Stand-in of the CAD host's .NET API (not the real product): DXF group codes.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// The group codes of filters and extended data.
    /// </summary>
    public enum DxfCode
    {
        Operator = -4,
        Start = 0,
        BlockName = 2,
        LayerName = 8,
        ExtendedDataAsciiString = 1000,
        ExtendedDataRegAppName = 1001,
    }
}
