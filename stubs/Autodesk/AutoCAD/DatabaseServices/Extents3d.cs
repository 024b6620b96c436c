// Stand-in of the CAD host's .NET API (not the real product): a bounding box.
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// An axis-aligned box from MinPoint to MaxPoint.
    /// </summary>
    public struct Extents3d
    {
        public Extents3d(Point3d min, Point3d max)
        {
            MinPoint = min;
            MaxPoint = max;
        }

        public Point3d MinPoint { get; private set; }
        public Point3d MaxPoint { get; private set; }

        public void AddExtents(Extents3d other)
        {
            this = With(other);
        }

        internal Extents3d With(Extents3d other) => Of(MinPoint, MaxPoint, other.MinPoint, other.MaxPoint);

        internal static Extents3d Of(params Point3d[] points) => new Extents3d(
            new Point3d(points.Min(p => p.X), points.Min(p => p.Y), points.Min(p => p.Z)),
            new Point3d(points.Max(p => p.X), points.Max(p => p.Y), points.Max(p => p.Z)));
    }
}
