// Part of the replacement of the Pelvenex library, written from the bench's calls.
namespace Pelvenex.Math
{
    public class Matrix32d
    {
        readonly double[,] m = new double[3, 2];

        /// <summary>
        /// Ones on the diagonal, zeros elsewhere.
        /// </summary>
        public static Matrix32d Eye()
        {
            Matrix32d e = new Matrix32d();
            e.m[0, 0] = 1;
            e.m[1, 1] = 1;
            return e;
        }
    }
}
