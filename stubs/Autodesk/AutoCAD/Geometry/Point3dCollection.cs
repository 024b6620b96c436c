// Stand-in of the CAD host's .NET API (not the real product): a list of points.
using System.Collections.ObjectModel;

namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// An ordered list of points.
    /// </summary>
    public class Point3dCollection : Collection<Point3d>
    {
    }
}
