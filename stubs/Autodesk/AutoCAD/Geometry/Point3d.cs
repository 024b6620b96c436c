// Stand-in of the CAD host's .NET API (not the real product): a point in space.
using System.Globalization;
using System.Runtime.InteropServices;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// A point given by its three coordinates.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Point3d
    {
        readonly double x;
        readonly double y;
        readonly double z;

        public Point3d(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Point3d Origin => new Point3d(0, 0, 0);
        public double X => x;
        public double Y => y;
        public double Z => z;

        public Point3d TransformBy(Matrix3d transform) => transform.Apply(this);
        public static Point3d operator +(Point3d point, Vector3d vector) => new Point3d(point.x + vector.X, point.y + vector.Y, point.z + vector.Z);
        public static bool operator ==(Point3d a, Point3d b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Point3d a, Point3d b) => !(a == b);
        public override bool Equals(object obj) => obj is Point3d other && other == this;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() * 397) ^ (z.GetHashCode() * 7919);

        /// <summary>
        /// "(x,y,z)", each coordinate rounded to six places.
        /// </summary>
        public override string ToString() => "(" + Format(x) + "," + Format(y) + "," + Format(z) + ")";

        internal static string Format(double value) => System.Math.Round(value, 6).ToString(CultureInfo.InvariantCulture);
    }
}
