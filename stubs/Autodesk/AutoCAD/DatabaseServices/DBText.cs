// Stand-in of the CAD host's .NET API (not the real product): a single-line text.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A single-line text at its position.
    /// </summary>
    public class DBText : Entity
    {
        public string TextString { get; set; } = "";
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public TextVerticalMode VerticalMode { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public ObjectId TextStyleId { get; set; }
        public AttachmentPoint Justify { get; set; } = AttachmentPoint.BaseLeft;

        public override Extents3d GeometricExtents => Extents3d.Of(Position,
            new Point3d(Position.X + TextString.Length * Height * WidthFactor, Position.Y + Height, Position.Z));
        internal override string DxfName => "TEXT";

        internal override void Move(Vector3d offset)
        {
            Position += offset;
        }
    }
}
