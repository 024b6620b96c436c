// Stand-in of the CAD host's .NET API (not the real product): a transformation of space.
namespace Autodesk.AutoCAD.Geometry
{
    /// <summary>
    /// An affine transformation as a 4×4 matrix acting on column vectors: a * b applies b first.
    /// </summary>
    public struct Matrix3d
    {
        readonly double[,] elements;

        Matrix3d(double[,] elements)
        {
            this.elements = elements;
        }

        public static Matrix3d Identity => Displacement(new Vector3d(0, 0, 0));

        /// <summary>
        /// Moves every point by the vector.
        /// </summary>
        public static Matrix3d Displacement(Vector3d vector) => new Matrix3d(new double[,]
        {
            { 1, 0, 0, vector.X },
            { 0, 1, 0, vector.Y },
            { 0, 0, 1, vector.Z },
            { 0, 0, 0, 1 },
        });

        public static Matrix3d operator *(Matrix3d a, Matrix3d b)
        {
            double[,] product = new double[4, 4];
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    for (int k = 0; k < 4; k++)
                        product[row, column] += a.elements[row, k] * b.elements[k, column];
            return new Matrix3d(product);
        }

        internal Point3d Apply(Point3d point)
        {
            double[] result = new double[3];
            for (int row = 0; row < 3; row++)
                result[row] = elements[row, 0] * point.X + elements[row, 1] * point.Y + elements[row, 2] * point.Z + elements[row, 3];
            return new Point3d(result[0], result[1], result[2]);
        }
    }
}
