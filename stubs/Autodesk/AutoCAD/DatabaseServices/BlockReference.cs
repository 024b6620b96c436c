// Stand-in of the CAD host's .NET API (not the real product): an inserted block.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A block definition placed with its origin at Position.
    /// </summary>
    public class BlockReference : Entity
    {
        public BlockReference(Point3d position, ObjectId blockTableRecord)
        {
            Position = position;
            BlockTableRecord = blockTableRecord;
        }

        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; }
        public string Name => ((BlockTableRecord)BlockTableRecord.Object).Name;

        public override Extents3d GeometricExtents
        {
            get
            {
                Extents3d? extents = null;
                foreach (ObjectId id in (BlockTableRecord)BlockTableRecord.Object)
                {
                    Extents3d part = ((Entity)id.Object).GeometricExtents;
                    extents = extents?.With(part) ?? part;
                }
                Vector3d offset = Position.GetAsVector();
                return extents == null ? Extents3d.Of(Position)
                    : Extents3d.Of(extents.Value.MinPoint + offset, extents.Value.MaxPoint + offset);
            }
        }

        internal override string DxfName => "INSERT";

        internal override void Move(Vector3d offset)
        {
            Position += offset;
        }
    }
}
