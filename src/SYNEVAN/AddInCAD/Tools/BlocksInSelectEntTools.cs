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
            FindMBTextEnts(trans, blockTableRecordId, value, isInclude, new Vector3d(0, 0, 0), points);
            return points;
        }

        static void FindMBTextEnts(Transaction trans, ObjectId blockTableRecordId, string value, bool isInclude, Vector3d offset, Point3dCollection points)
        {
            BlockTableRecord record = (BlockTableRecord)trans.GetObject(blockTableRecordId, OpenMode.ForRead);
            foreach (ObjectId id in record)
            {
                DBObject obj = trans.GetObject(id, OpenMode.ForRead);
                string text = null;
                Point3d point = Point3d.Origin;
                if (obj is DBText dbText)
                {
                    text = dbText.TextString;
                    point = dbText.Position;
                }
                else if (obj is MText mText)
                {
                    text = mText.Contents;
                    point = mText.Location;
                }
                else if (obj is BlockReference reference)
                {
                    FindMBTextEnts(trans, reference.BlockTableRecord, value, isInclude, offset + reference.Position.GetAsVector(), points);
                }
                if (text != null && (isInclude ? text.ToUpper().Contains(value) : text.Trim().ToUpper() == value))
                {
                    points.Add(point + offset);
                }
            }
        }
    }
}
