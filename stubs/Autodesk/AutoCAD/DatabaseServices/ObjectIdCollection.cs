// Stand-in of the CAD host's .NET API (not the real product): a list of object ids.
using System.Collections.ObjectModel;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// An ordered list of object ids.
    /// </summary>
    public class ObjectIdCollection : Collection<ObjectId>
    {
        public ObjectIdCollection()
        {
        }

        public ObjectIdCollection(ObjectId[] ids) : base(ids.ToList())
        {
        }
    }
}
