using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Draws texts.
    /// </summary>
    public static class DrawTools
    {
        /// <summary>
        /// Adds a single-line text to the drawing's model space.
        /// </summary>
        public static ObjectId AddDBtext(Database db, Point3d position, string text, double height, double rotation, double widthFactor)
        {
            DBText dbText = new DBText();
            dbText.Position = position;
            dbText.TextString = text;
            dbText.Height = height;
            dbText.Rotation = rotation;
            dbText.WidthFactor = widthFactor;
            return db.AddToModelSpace(dbText);
        }
    }
}
