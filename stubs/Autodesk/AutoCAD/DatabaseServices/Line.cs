// Stand-in of the CAD host's .NET API (not the real product): a line.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A straight line between two points.
    /// </summary>
    public class Line : Entity
    {
        public Line(Point3d startPoint, Point3d endPoint)
        {
            StartPoint = startPoint;
            EndPoint = endPoint;
        }

        public Point3d StartPoint { get; set; }
        public Point3d EndPoint { get; set; }

        public double Length
        {
            get
            {
                double dx = EndPoint.X - StartPoint.X, dy = EndPoint.Y - StartPoint.Y, dz = EndPoint.Z - StartPoint.Z;
                return System.Math.Sqrt(dx * dx + dy * dy + dz * dz);
            }
        }

        /// <summary>
        /// The direction in the XY plane, in radians from 0 up to 2π.
        /// </summary>
        public double Angle
        {
            get
            {
                double angle = System.Math.Atan2(EndPoint.Y - StartPoint.Y, EndPoint.X - StartPoint.X);
                return angle < 0 ? angle + 2 * System.Math.PI : angle;
            }
        }

        public override Extents3d GeometricExtents => Extents3d.Of(StartPoint, EndPoint);
        internal override string DxfName => "LINE";

        internal override void Move(Vector3d offset)
        {
            StartPoint += offset;
            EndPoint += offset;
        }
    }
}
