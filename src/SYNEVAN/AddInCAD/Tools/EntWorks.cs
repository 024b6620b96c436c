/*
 * Highlights entities of the working drawing on screen, reading each in one shared transaction.
 */
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Shows entities to the user.
    /// </summary>
    public static class EntWorks
    {
        /// <summary>
        /// Highlights each entity.
        /// </summary>
        public static void ShowHighlightEntitys(List<ObjectId> ids)
        {
            using (Transaction trans = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction())
            {
                // A null list throws; an id of an object that is not an Entity fails the cast and
                // stops the loop.
                foreach (ObjectId id in ids)
                {
                    ((Entity)trans.GetObject(id, OpenMode.ForRead)).Highlight();
                }
                trans.Commit();
            }
        }
    }
}
