// Stand-in of the CAD host's .NET API (not the real product): a lightweight polyline.
using System.Collections.Generic;
using System.Linq;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    /// <summary>
    /// A chain of straight segments through its vertices.
    /// </summary>
    public class Polyline : Entity
    {
        internal List<Point3d> Vertices = new List<Point3d>();

        public int NumberOfVertices => Vertices.Count;

        public Point3d GetPoint3dAt(int index) => Vertices[index];

        public override Extents3d GeometricExtents => Extents3d.Of(Vertices.ToArray());
        internal override string DxfName => "LWPOLYLINE";

        internal override void Move(Vector3d offset)
        {
            Vertices = Vertices.Select(point => point + offset).ToList();
        }
    }
}
