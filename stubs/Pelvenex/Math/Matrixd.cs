// Part of the replacement of the Pelvenex library, written from the bench's calls.
namespace Pelvenex.Math
{
    /// <summary>
    /// A dense matrix of doubles.
    /// </summary>
    public class Matrixd
    {
        readonly double[,] m;

        Matrixd(int rows, int cols)
        {
            m = new double[rows, cols];
        }

        public double this[int row, int col]
        {
            get { return m[row, col]; }
        }

        /// <summary>
        /// Applies f to each column of points (row 0 x, row 1 y), one 2-D point a column.
        /// </summary>
        public static Matrixd Transform(double[,] points, Matrix23d f)
        {
            int n = points.GetLength(1);
            Matrixd r = new Matrixd(2, n);
            for (int c = 0; c < n; c++)
                for (int i = 0; i < 2; i++)
                    r.m[i, c] = f[i, 0] * points[0, c] + f[i, 1] * points[1, c] + f[i, 2];
            return r;
        }
    }
}
