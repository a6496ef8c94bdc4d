// Part of the replacement of the Pelvenex library, written from the bench's calls.
namespace Pelvenex.Math
{
    /// <summary>
    /// A 2x3 affine map of the plane: [x', y'] = M·[x, y, 1].
    /// </summary>
    public class Matrix23d
    {
        readonly double[,] m = new double[2, 3];

        public double this[int row, int col]
        {
            get { return m[row, col]; }
            set { m[row, col] = value; }
        }

        public static Matrix23d Eye()
        {
            Matrix23d e = new Matrix23d();
            e[0, 0] = 1;
            e[1, 1] = 1;
            return e;
        }
    }
}
