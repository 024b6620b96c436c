using System;
using Autodesk.AutoCAD.Geometry;

namespace SYNEVAN.AddInCAD.Tools.NewTools
{
    /// <summary>
    /// Point arithmetic.
    /// </summary>
    public static class PointTools
    {
        /// <summary>
        /// The point halfway between a and b.
        /// </summary>
        public static Point3d GetMidpoint(this Point3d a, Point3d b)
        {
            return new Point3d((a.X + b.X) / 2, (a.Y + b.Y) / 2, (a.Z + b.Z) / 2);
        }

        /// <summary>
        /// The point at the distance from p in the direction angle (radians, in the XY plane).
        /// </summary>
        public static Point3d GetPoint3dAg(this Point3d p, double angle, double distance)
        {
            return new Point3d(p.X + distance * Math.Cos(angle), p.Y + distance * Math.Sin(angle), p.Z);
        }
    }
}
