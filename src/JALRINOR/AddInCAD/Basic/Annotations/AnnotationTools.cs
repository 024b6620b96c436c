using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using SYNEVAN.AddInCAD.Tools;

namespace JALRINOR.AddInCAD.Basic.Annotations
{
    /// <summary>
    /// Makes annotation texts.
    /// </summary>
    public static class AnnotationTools
    {
        /// <summary>
        /// Adds a single-line text to the working drawing's model space, on the layer, justified
        /// at the point.
        /// </summary>
        public static ObjectId AddDBtext(this Point3d point, string text, double height, ObjectId layerId, double rotation, double widthFactor, AttachmentPoint justify)
        {
            DBText dbText = new DBText();
            dbText.TextString = text;
            dbText.Height = height;
            dbText.LayerId = layerId;
            dbText.Rotation = rotation;
            dbText.WidthFactor = widthFactor;
            dbText.Position = point;
            dbText.Justify = justify;
            dbText.AlignmentPoint = point;
            return HostApplicationServices.WorkingDatabase.AddToModelSpace(dbText);
        }
    }
}
