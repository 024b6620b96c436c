// Stand-in of the CAD host's .NET API (not the real product): a group.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A named set of entities, held in the group dictionary.
    /// </summary>
    public class Group : DBObject
    {
        readonly List<ObjectId> members = new List<ObjectId>();

        public Group(string description, bool selectable)
        {
        }

        public void Append(ObjectId id)
        {
            members.Add(id);
        }

        public void Remove(ObjectId id)
        {
            members.Remove(id);
        }

        /// <summary>
        /// The members that are not erased, in the order they joined.
        /// </summary>
        public ObjectId[] GetAllEntityIds() => members.Where(id => !id.Object.IsErased).ToArray();
    }
}
