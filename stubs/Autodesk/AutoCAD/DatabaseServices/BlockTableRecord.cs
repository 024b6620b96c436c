// Stand-in of the CAD host's .NET API (not the real product): a block definition.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A block definition, model space among them: the entities it holds, listed without the
    /// erased ones, and its base point, Origin, which a reference puts at its Position.
    /// </summary>
    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";

        public Point3d Origin { get; set; }

        internal readonly List<Entity> Entities = new List<Entity>();

        public ObjectId AppendEntity(Entity entity)
        {
            Entities.Add(entity);
            if (entity.LayerId.IsNull)
                entity.LayerId = Database.Clayer;
            return Database.Register(entity);
        }

        public IEnumerator GetEnumerator() => Entities.Where(entity => !entity.IsErased).Select(entity => entity.Id).ToList().GetEnumerator();
    }
}
