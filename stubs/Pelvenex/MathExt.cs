// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System;
using System.Collections.Generic;
using Pelvenex.Math;

namespace Pelvenex
{
    public static class MathExt
    {
        /// <summary>
        /// The least-squares 2-D affine map from src to dst: each row of the result solves the
        /// normal equations of [x, y, 1]·row = dst coordinate over all pairs.
        /// </summary>
        public static Matrix23d CalcTransformMatrix2(Vector2d[] src, List<Vector2d> dst)
        {
            if (src.Length != dst.Count)
                throw new ArgumentException("Point counts differ: " + src.Length + " and " + dst.Count);
            if (src.Length < 3)
                throw new ArgumentException("An affine fit needs at least three point pairs");

            double[,] a = new double[3, 5];
            for (int k = 0; k < src.Length; k++)
            {
                double[] row = { src[k].X, src[k].Y, 1 };
                for (int i = 0; i < 3; i++)
                {
                    for (int j = 0; j < 3; j++) a[i, j] += row[i] * row[j];
                    a[i, 3] += row[i] * dst[k].X;
                    a[i, 4] += row[i] * dst[k].Y;
                }
            }
            Solve(a);

            Matrix23d f = new Matrix23d();
            for (int j = 0; j < 3; j++)
            {
                f[0, j] = a[j, 3];
                f[1, j] = a[j, 4];
            }
            return f;
        }

        /// <summary>
        /// Gauss-Jordan elimination with partial pivoting on an augmented n x (n + k) matrix;
        /// the solutions are left in the last k columns.
        /// </summary>
        static void Solve(double[,] a)
        {
            int n = a.GetLength(0), w = a.GetLength(1);
            for (int c = 0; c < n; c++)
            {
                int p = c;
                for (int r = c + 1; r < n; r++)
                    if (System.Math.Abs(a[r, c]) > System.Math.Abs(a[p, c])) p = r;
                if (a[p, c] == 0)
                    throw new ArgumentException("The points are collinear");
                for (int j = 0; j < w; j++)
                {
                    double t = a[c, j]; a[c, j] = a[p, j]; a[p, j] = t;
                }
                for (int r = 0; r < n; r++)
                {
                    if (r == c) continue;
                    double f = a[r, c] / a[c, c];
                    for (int j = c; j < w; j++) a[r, j] -= f * a[c, j];
                }
            }
            for (int r = 0; r < n; r++)
                for (int j = n; j < w; j++) a[r, j] /= a[r, r];
        }

        /// <summary>
        /// The eigenvector of the largest (or smallest) eigenvalue of a symmetric matrix, by
        /// Jacobi rotations.
        /// </summary>
        internal static double[] Eigenvector(double[,] s, bool largest)
        {
            int n = s.GetLength(0);
            double[,] a = (double[,])s.Clone();
            double[,] v = new double[n, n];
            for (int i = 0; i < n; i++) v[i, i] = 1;
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = 0;
                for (int p = 0; p < n; p++)
                    for (int q = p + 1; q < n; q++) off += a[p, q] * a[p, q];
                if (off < 1e-22) break;
                for (int p = 0; p < n; p++)
                    for (int q = p + 1; q < n; q++)
                    {
                        if (a[p, q] == 0) continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = System.Math.Sign(theta) / (System.Math.Abs(theta) + System.Math.Sqrt(theta * theta + 1));
                        if (theta == 0) t = 1;
                        double c = 1 / System.Math.Sqrt(t * t + 1), sn = t * c;
                        for (int k = 0; k < n; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - sn * akq;
                            a[k, q] = sn * akp + c * akq;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - sn * aqk;
                            a[q, k] = sn * apk + c * aqk;
                        }
                        for (int k = 0; k < n; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = c * vkp - sn * vkq;
                            v[k, q] = sn * vkp + c * vkq;
                        }
                    }
            }
            int best = 0;
            for (int i = 1; i < n; i++)
                if (largest ? a[i, i] > a[best, best] : a[i, i] < a[best, best]) best = i;
            double[] e = new double[n];
            for (int i = 0; i < n; i++) e[i] = v[i, best];
            return e;
        }
    }
}
