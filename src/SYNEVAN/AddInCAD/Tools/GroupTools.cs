using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.DatabaseServices;

namespace SYNEVAN.AddInCAD.Tools
{
    /// <summary>
    /// Works on the drawing's groups, found by name.
    /// </summary>
    public static class GroupTools
    {
        /// <summary>
        /// A group of the name holding the ids; where one of that name exists, the ids join it.
        /// </summary>
        public static void CreateGroup(Database db, string name, ObjectId[] ids)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Group group = GetGroup(trans, db, name);
                if (group == null)
                {
                    DBDictionary groups = (DBDictionary)trans.GetObject(db.GroupDictionaryId, OpenMode.ForWrite);
                    group = new Group(name, true);
                    groups.SetAt(name, group);
                    trans.AddNewlyCreatedDBObject(group, true);
                }
                Append(group, ids);
                trans.Commit();
            }
        }

        /// <summary>
        /// The members of the group; null when there is no group of that name.
        /// </summary>
        public static List<ObjectId> GetGroups(Database db, string name)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                return GetGroup(trans, db, name)?.GetAllEntityIds().ToList();
            }
        }

        /// <summary>
        /// The ids join the group; with no group of that name nothing changes.
        /// </summary>
        public static void AppendEntityToGroup(Database db, string name, ObjectId[] ids)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Group group = GetGroup(trans, db, name);
                if (group != null)
                    Append(group, ids);
                trans.Commit();
            }
        }

        /// <summary>
        /// The ids leave the group; with null ids or no group of that name nothing changes.
        /// </summary>
        public static void RemoveEntityToGroup(Database db, string name, ObjectId[] ids)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                Group group = GetGroup(trans, db, name);
                if (group != null && ids != null)
                {
                    ObjectId[] members = group.GetAllEntityIds();
                    foreach (ObjectId id in ids.Where(id => members.Contains(id)))
                        group.Remove(id);
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// The group leaves the drawing; its entities stay.
        /// </summary>
        public static void RemoveGroup(Database db, string name)
        {
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                GetGroup(trans, db, name)?.Erase();
                trans.Commit();
            }
        }

        static Group GetGroup(Transaction trans, Database db, string name)
        {
            DBDictionary groups = (DBDictionary)trans.GetObject(db.GroupDictionaryId, OpenMode.ForRead);
            return groups.Contains(name) ? (Group)trans.GetObject(groups.GetAt(name), OpenMode.ForWrite) : null;
        }

        static void Append(Group group, ObjectId[] ids)
        {
            ObjectId[] members = group.GetAllEntityIds();
            foreach (ObjectId id in ids.Where(id => !members.Contains(id)))
                group.Append(id);
        }
    }
}
