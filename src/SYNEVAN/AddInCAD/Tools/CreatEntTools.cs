using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Creates entities in the working drawing.
    /// </summary>
    public static class CreatEntTools
    {
        /// <summary>
        /// Adds a multiline text to the working drawing's model space.
        /// </summary>
        public static ObjectId AddMtext(Point3d location, string contents, double textHeight, double width)
        {
            MText mText = new MText();
            mText.Location = location;
            mText.Contents = contents;
            mText.TextHeight = textHeight;
            mText.Width = width;
            return HostApplicationServices.WorkingDatabase.AddToModelSpace(mText);
        }
    }
}
