using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Writes parts of the drawing to files.
    /// </summary>
    public static class BlockTools
    {
        /// <summary>
        /// Writes the group's members as the new drawing folder/groupName.dwg whose origin is
        /// basePoint; false when there is no such group or it has no member.
        /// </summary>
        public static bool ExportGroup(Database db, string groupName, Point3d basePoint, string folder)
        {
            List<ObjectId> ids = GroupTools.GetGroups(db, groupName);
            if (ids == null || ids.Count == 0)
                return false;
            using (Database target = db.Wblock(new ObjectIdCollection(ids.ToArray()), basePoint))
            {
                target.SaveAs(Path.Combine(folder, groupName + ".dwg"), DwgVersion.Current);
            }
            return true;
        }
    }
}
