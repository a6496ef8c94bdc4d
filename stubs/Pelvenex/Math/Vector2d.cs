// Part of the replacement of the Pelvenex library, written from the bench's calls.
namespace Pelvenex.Math
{
    public struct Vector2d
    {
        public double X;
        public double Y;

        public Vector2d(double x, double y)
        {
            X = x;
            Y = y;
        }
    }
}
