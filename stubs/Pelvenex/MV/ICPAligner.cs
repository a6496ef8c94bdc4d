// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System.Collections.Generic;
using Pelvenex.Math;

namespace Pelvenex.MV
{
    /// <summary>
    /// Point-to-point ICP: moves a model onto a scene, starting from the model's Transform.
    /// </summary>
    public class ICPAligner
    {
        /// <summary>
        /// The most model points that GetSamples takes.
        /// </summary>
        public int SampleCount { get; set; } = 500;

        public int MaxIterations { get; set; } = 50;

        /// <summary>
        /// Pairs of a sample and its nearest scene point farther apart than this are left out.
        /// </summary>
        public double MaxDistance { get; set; } = 10.0;

        /// <summary>
        /// Up to SampleCount model point indices spread over the cloud: disk sampling with a
        /// radius grown until few enough points stay.
        /// </summary>
        public uint[] GetSamples(Pointcloud model)
        {
            double radius = model.Diameter() / System.Math.Sqrt(SampleCount);
            List<int> kept = model.DiskSample(radius);
            while (kept.Count > System.Math.Max(SampleCount, 1))
            {
                radius *= 1.25;
                kept = model.DiskSample(radius);
            }
            return kept.ConvertAll(i => (uint)i).ToArray();
        }

        /// <summary>
        /// Pairs each sample, under the current transform, with its nearest scene point, solves
        /// the best rigid move of the pairs (Horn's quaternion method), and repeats until the
        /// move is tiny or MaxIterations is reached; then sets model.Transform.
        /// </summary>
        public void Apply(Pointcloud scene, Pointcloud model, uint[] samples)
        {
            List<Vector3d> target = scene.TransformedPoints();
            PointGrid grid = new PointGrid(target, MaxDistance);
            Matrix44d t = model.Transform;
            for (int it = 0; it < MaxIterations; it++)
            {
                List<Vector3d> src = new List<Vector3d>(), dst = new List<Vector3d>();
                foreach (uint s in samples)
                {
                    Vector3d p = t * model.Points[(int)s];
                    int j = grid.Nearest(p, MaxDistance);
                    if (j < 0) continue;
                    src.Add(p);
                    dst.Add(target[j]);
                }
                if (src.Count < 3) break;
                Matrix44d delta = BestRigid(src, dst);
                t = delta * t;
                if (delta.Translation.Length < 1e-9 && Matrix44d.RotationAngle(delta, new Matrix44d()) < 1e-9) break;
            }
            model.Transform = t;
        }

        static Matrix44d BestRigid(List<Vector3d> p, List<Vector3d> q)
        {
            Vector3d pc = new Vector3d(), qc = new Vector3d();
            for (int i = 0; i < p.Count; i++)
            {
                pc += p[i];
                qc += q[i];
            }
            pc *= 1.0 / p.Count;
            qc *= 1.0 / p.Count;
            double[,] s = new double[3, 3];
            for (int i = 0; i < p.Count; i++)
            {
                Vector3d a = p[i] - pc, b = q[i] - qc;
                double[] av = { a.X, a.Y, a.Z }, bv = { b.X, b.Y, b.Z };
                for (int r = 0; r < 3; r++)
                    for (int c = 0; c < 3; c++) s[r, c] += av[r] * bv[c];
            }
            double[,] n = {
                { s[0, 0] + s[1, 1] + s[2, 2], s[1, 2] - s[2, 1], s[2, 0] - s[0, 2], s[0, 1] - s[1, 0] },
                { s[1, 2] - s[2, 1], s[0, 0] - s[1, 1] - s[2, 2], s[0, 1] + s[1, 0], s[2, 0] + s[0, 2] },
                { s[2, 0] - s[0, 2], s[0, 1] + s[1, 0], -s[0, 0] + s[1, 1] - s[2, 2], s[1, 2] + s[2, 1] },
                { s[0, 1] - s[1, 0], s[2, 0] + s[0, 2], s[1, 2] + s[2, 1], -s[0, 0] - s[1, 1] + s[2, 2] }
            };
            double[] e = MathExt.Eigenvector(n, true);
            double w = e[0], x = e[1], y = e[2], z = e[3];
            double[,] rot = {
                { w * w + x * x - y * y - z * z, 2 * (x * y - w * z), 2 * (x * z + w * y) },
                { 2 * (x * y + w * z), w * w - x * x + y * y - z * z, 2 * (y * z - w * x) },
                { 2 * (x * z - w * y), 2 * (y * z + w * x), w * w - x * x - y * y + z * z }
            };
            Matrix44d turn = new Matrix44d(rot, new Vector3d());
            return new Matrix44d(rot, qc - turn.Rotate(pc));
        }
    }
}
