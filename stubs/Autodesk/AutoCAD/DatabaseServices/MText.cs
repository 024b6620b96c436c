// Stand-in of the CAD host's .NET API (not the real product): a multiline text.
using System.Linq;
using System.Text.RegularExpressions;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A multiline text whose top-left corner is its location; Height and TextHeight are the
    /// same character height here.
    /// </summary>
    public class MText : Entity
    {
        public string Contents { get; set; } = "";
        public Point3d Location { get; set; }
        public double Rotation { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public double Height { get => TextHeight; set => TextHeight = value; }
        public double Width { get; set; }
        public int ColumnCount { get; set; }
        public double ColumnGutterWidth { get; set; }
        public double ColumnWidth { get; set; }
        public ObjectId TextStyleId { get; set; }
        public double LineSpaceDistance { get; set; }
        public LineSpacingStyle LineSpacingStyle { get; set; } = LineSpacingStyle.AtLeast;
        public double BackgroundScaleFactor { get; set; } = 1.5;

        /// <summary>
        /// The contents without formatting codes: \P becomes a line break, other \X…; codes and
        /// braces go.
        /// </summary>
        public string Text => Regex.Replace(Contents.Replace("\\P", "\n"), @"\\[A-Za-z][^;]*;|[{}]", "");

        public override Extents3d GeometricExtents
        {
            get
            {
                string[] lines = Text.Split('\n');
                double width = System.Math.Max(Width, lines.Max(line => line.Length) * TextHeight);
                return Extents3d.Of(Location, new Point3d(Location.X + width, Location.Y - lines.Length * TextHeight, Location.Z));
            }
        }

        internal override string DxfName => "MTEXT";

        internal override void Move(Vector3d offset)
        {
            Location += offset;
        }
    }
}
