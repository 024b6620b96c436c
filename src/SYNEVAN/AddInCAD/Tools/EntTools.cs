using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Works on entities of the drawing.
    /// </summary>
    public static class EntTools
    {
        /// <summary>
        /// Erases the entities from the working drawing.
        /// </summary>
        public static void Erase(ObjectId[] ids)
        {
            Database db = HostApplicationServices.WorkingDatabase;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids)
                {
                    trans.GetObject(id, OpenMode.ForWrite).Erase();
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// The extents of every model-space entity; the origin alone when there is none.
        /// </summary>
        public static Extents3d GetAllEntsExtent(Database db)
        {
            Extents3d extents = new Extents3d();
            bool isFirst = true;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord modelSpace = (BlockTableRecord)trans.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead);
                foreach (ObjectId id in modelSpace)
                {
                    Entity entity = (Entity)trans.GetObject(id, OpenMode.ForRead);
                    if (isFirst)
                        extents = entity.GeometricExtents;
                    else
                        extents.AddExtents(entity.GeometricExtents);
                    isFirst = false;
                }
                trans.Commit();
            }
            return extents;
        }
    }
}
