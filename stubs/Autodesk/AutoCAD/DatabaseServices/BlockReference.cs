// Stand-in of the CAD host's .NET API (not the real product): an inserted block.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A block definition placed with its Origin at Position (no rotation or scale).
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

        /// <summary>
        /// Maps the definition's coordinates to where this reference shows them: the displacement
        /// from the definition's Origin to Position.
        /// </summary>
        public Matrix3d BlockTransform
        {
            get
            {
                Point3d origin = ((BlockTableRecord)BlockTableRecord.Object).Origin;
                return Matrix3d.Displacement(new Vector3d(Position.X - origin.X, Position.Y - origin.Y, Position.Z - origin.Z));
            }
        }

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
                return extents == null ? Extents3d.Of(Position)
                    : Extents3d.Of(extents.Value.MinPoint.TransformBy(BlockTransform), extents.Value.MaxPoint.TransformBy(BlockTransform));
            }
        }

        internal override string DxfName => "INSERT";

        internal override void Move(Vector3d offset)
        {
            Position += offset;
        }
    }
}
