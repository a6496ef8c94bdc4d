// Part of the replacement of the Pelvenex library, written from the bench's calls.
namespace Pelvenex.Math
{
    /// <summary>
    /// A 4x4 rigid transform acting on column vectors (p' = M·p). Every operation returns a new
    /// matrix; none changes one in place.
    /// </summary>
    public class Matrix44d
    {
        readonly double[,] m = new double[4, 4];

        /// <summary>
        /// The identity.
        /// </summary>
        public Matrix44d()
        {
            for (int i = 0; i < 4; i++) m[i, i] = 1;
        }

        /// <summary>
        /// The transform that rotates by r (3x3) and then moves by t.
        /// </summary>
        public Matrix44d(double[,] r, Vector3d t) : this()
        {
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    m[i, j] = r[i, j];
            m[0, 3] = t.X;
            m[1, 3] = t.Y;
            m[2, 3] = t.Z;
        }

        public Vector3d Translation
        {
            get { return new Vector3d(m[0, 3], m[1, 3], m[2, 3]); }
        }

        public static Matrix44d operator *(Matrix44d a, Matrix44d b)
        {
            Matrix44d c = new Matrix44d();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += a.m[i, k] * b.m[k, j];
                    c.m[i, j] = s;
                }
            return c;
        }

        /// <summary>
        /// The point p moved by this transform.
        /// </summary>
        public static Vector3d operator *(Matrix44d a, Vector3d p)
        {
            return a.Rotate(p) + a.Translation;
        }

        /// <summary>
        /// The direction v turned by the rotation part alone (for normals).
        /// </summary>
        public Vector3d Rotate(Vector3d v)
        {
            return new Vector3d(
                m[0, 0] * v.X + m[0, 1] * v.Y + m[0, 2] * v.Z,
                m[1, 0] * v.X + m[1, 1] * v.Y + m[1, 2] * v.Z,
                m[2, 0] * v.X + m[2, 1] * v.Y + m[2, 2] * v.Z);
        }

        /// <summary>
        /// The inverse of a rigid transform: the transposed rotation and the turned-back move.
        /// </summary>
        public Matrix44d InverseRigid()
        {
            double[,] rt = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    rt[i, j] = m[j, i];
            Matrix44d inv = new Matrix44d(rt, new Vector3d());
            return new Matrix44d(rt, inv.Rotate(Translation) * -1);
        }

        /// <summary>
        /// The angle in radians of the rotation that leads from a's rotation to b's.
        /// </summary>
        public static double RotationAngle(Matrix44d a, Matrix44d b)
        {
            double trace = 0;
            for (int i = 0; i < 3; i++)
                for (int k = 0; k < 3; k++)
                    trace += a.m[k, i] * b.m[k, i];
            return System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, (trace - 1) / 2)));
        }

        /// <summary>
        /// The rotation by angle radians about the unit axis through the origin (Rodrigues).
        /// </summary>
        public static Matrix44d Rotation(Vector3d axis, double angle)
        {
            double c = System.Math.Cos(angle), s = System.Math.Sin(angle), t = 1 - c;
            double x = axis.X, y = axis.Y, z = axis.Z;
            double[,] r = {
                { t * x * x + c, t * x * y - s * z, t * x * z + s * y },
                { t * x * y + s * z, t * y * y + c, t * y * z - s * x },
                { t * x * z - s * y, t * y * z + s * x, t * z * z + c }
            };
            return new Matrix44d(r, new Vector3d());
        }

        public static Matrix44d Translate(Vector3d t)
        {
            return new Matrix44d(new double[,] { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } }, t);
        }
    }
}
