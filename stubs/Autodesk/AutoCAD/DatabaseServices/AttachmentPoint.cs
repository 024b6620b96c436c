// Stand-in of the CAD host's .NET API (not the real product): text justifications.
namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// Where a text sits against its point.
    /// </summary>
    public enum AttachmentPoint
    {
        TopCenter = 2,
        MiddleCenter = 5,
        BottomCenter = 8,
        BaseLeft = 10,
        BaseCenter = 11,
        BaseRight = 12,
    }
}
