// Stand-in of the CAD host's .NET API (not the real product): a displacement in space.
namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// A displacement given by its three components.
    /// </summary>
    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; }
        public double Y { get; }
        public double Z { get; }
    }
}
