using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Finds texts in a block table record and in the blocks it inserts.
    /// </summary>
    public static class BlocksInSelectEntTools
    {
        /// <summary>
        /// The insertion points of the texts whose upper-cased text, trimmed, equals value, or,
        /// with isInclude, contains it; texts of inserted blocks are found where the reference
        /// puts them.
        /// </summary>
        public static Point3dCollection FindMBTextEnts(Transaction trans, ObjectId blockTableRecordId, string value, bool isInclude)
        {
            Point3dCollection points = new Point3dCollection();
            FindMBTextEnts(trans, blockTableRecordId, value, isInclude, Matrix3d.Identity, points);
            return points;
        }

        /// <summary>
        /// transform maps the record's coordinates to the world: the BlockTransforms of the
        /// references down to it, composed.
        /// </summary>
        static void FindMBTextEnts(Transaction trans, ObjectId blockTableRecordId, string value, bool isInclude, Matrix3d transform, Point3dCollection points)
        {
            BlockTableRecord record = (BlockTableRecord)trans.GetObject(blockTableRecordId, OpenMode.ForRead);
            foreach (ObjectId id in record)
            {
                DBObject obj = trans.GetObject(id, OpenMode.ForRead);
                string text = null;
                Point3d point = Point3d.Origin;
                DBText dbText = obj as DBText;
                MText mText = obj as MText;
                BlockReference reference = obj as BlockReference;
                if (dbText != null)
                {
                    text = dbText.TextString;
                    point = dbText.Position;
                }
                else if (mText != null)
                {
                    text = mText.Contents;
                    point = mText.Location;
                }
                else if (reference != null)
                {
                    FindMBTextEnts(trans, reference.BlockTableRecord, value, isInclude, transform * reference.BlockTransform, points);
                }
                if (text != null && (isInclude ? text.ToUpper().Contains(value) : text.Trim().ToUpper() == value))
                {
                    points.Add(point.TransformBy(transform));
                }
            }
        }
    }
}
