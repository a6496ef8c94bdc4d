// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Pelvenex.Math;

namespace Pelvenex.MV
{
    /// <summary>
    /// Finds a model cloud in a scene cloud by point pair features and voting: each pair of
    /// sampled points is described by its distance and three angles, the model's pairs are
    /// hashed by that feature, and scene pairs vote for a model point and a turn about the
    /// reference normal.
    /// </summary>
    public class TemplateMatcher3D
    {
        struct ModelPair
        {
            public int Reference;
            public double Alpha;
        }

        [Browsable(false)]
        public Pointcloud Model { get; set; }

        /// <summary>
        /// The sampling distance, as a share of the model's diameter.
        /// </summary>
        public double SamplingDistance { get; set; } = 0.05;

        /// <summary>
        /// The steps of a full turn in which angles are quantised.
        /// </summary>
        public int AngleSteps { get; set; } = 30;

        /// <summary>
        /// Every this many sampled scene points one is a reference point.
        /// </summary>
        public int SceneReferenceStep { get; set; } = 5;

        public int MaxMatches { get; set; } = 1;

        Dictionary<long, List<ModelPair>> table;
        Matrix44d[] modelFrames;
        double diameter, step, angleStep;
        int trainedAngleSteps;
        double trainedSampling;

        public void Train()
        {
            if (Model == null)
                throw new InvalidOperationException("No model to train: set Model first");
            diameter = Model.Diameter();
            trainedSampling = SamplingDistance;
            trainedAngleSteps = AngleSteps;
            step = SamplingDistance * diameter;
            angleStep = 2 * System.Math.PI / AngleSteps;

            List<Vector3d> points, normals;
            Sample(Model.GetGraphicObject(false), out points, out normals);
            modelFrames = new Matrix44d[points.Count];
            for (int i = 0; i < points.Count; i++) modelFrames[i] = Frame(points[i], normals[i]);
            table = new Dictionary<long, List<ModelPair>>();
            for (int i = 0; i < points.Count; i++)
                for (int j = 0; j < points.Count; j++)
                {
                    if (i == j) continue;
                    long key = Feature(points[i], normals[i], points[j], normals[j]);
                    List<ModelPair> list;
                    if (!table.TryGetValue(key, out list))
                    {
                        list = new List<ModelPair>();
                        table[key] = list;
                    }
                    list.Add(new ModelPair { Reference = i, Alpha = Alpha(modelFrames[i], points[j]) });
                }
        }

        /// <summary>
        /// The model-to-scene poses found, at most MaxMatches, most votes first.
        /// </summary>
        public Matrix44d[] FindMatches(Pointcloud scene)
        {
            if (table == null)
                throw new InvalidOperationException("No trained model: load a model and train first");
            if (scene == null)
                throw new ArgumentException("No scene to search");
            if (trainedSampling != SamplingDistance || trainedAngleSteps != AngleSteps)
                Train();

            List<Vector3d> points, normals;
            Sample(scene.GetGraphicObject(true), out points, out normals);
            PointGrid grid = new PointGrid(points, diameter);
            int bins = AngleSteps;
            int[] votes = new int[modelFrames.Length * bins];
            double[] alphaSum = new double[votes.Length];
            List<KeyValuePair<Matrix44d, int>> poses = new List<KeyValuePair<Matrix44d, int>>();

            for (int r = 0; r < points.Count; r += System.Math.Max(SceneReferenceStep, 1))
            {
                Array.Clear(votes, 0, votes.Length);
                Array.Clear(alphaSum, 0, alphaSum.Length);
                Matrix44d frame = Frame(points[r], normals[r]);
                foreach (int j in grid.Near(points[r], diameter))
                {
                    List<ModelPair> list;
                    if (j == r || !table.TryGetValue(Feature(points[r], normals[r], points[j], normals[j]), out list)) continue;
                    double alphaScene = Alpha(frame, points[j]);
                    foreach (ModelPair m in list)
                    {
                        double a = alphaScene - m.Alpha;
                        if (a < 0) a += 2 * System.Math.PI;
                        int index = m.Reference * bins + System.Math.Min((int)(a / angleStep), bins - 1);
                        votes[index]++;
                        alphaSum[index] += a;
                    }
                }
                int best = 0;
                for (int i = 1; i < votes.Length; i++)
                    if (votes[i] > votes[best]) best = i;
                if (votes[best] == 0) continue;
                Matrix44d pose = frame.InverseRigid()
                    * Matrix44d.Rotation(new Vector3d(1, 0, 0), alphaSum[best] / votes[best])
                    * modelFrames[best / bins];
                poses.Add(new KeyValuePair<Matrix44d, int>(pose, votes[best]));
            }
            return Cluster(poses);
        }

        /// <summary>
        /// Groups poses close in translation (two sampling distances) and rotation (two angle
        /// steps); each group is represented by its best pose and scored by its summed votes.
        /// </summary>
        Matrix44d[] Cluster(List<KeyValuePair<Matrix44d, int>> poses)
        {
            poses.Sort((a, b) => b.Value.CompareTo(a.Value));
            List<Matrix44d> heads = new List<Matrix44d>();
            List<int> scores = new List<int>();
            foreach (var p in poses)
            {
                int g = heads.FindIndex(h => (h.Translation - p.Key.Translation).Length < 2 * step
                    && Matrix44d.RotationAngle(h, p.Key) < 2 * angleStep);
                if (g < 0)
                {
                    heads.Add(p.Key);
                    scores.Add(p.Value);
                }
                else
                    scores[g] += p.Value;
            }
            int[] order = new int[heads.Count];
            for (int i = 0; i < order.Length; i++) order[i] = i;
            Array.Sort(order, (a, b) => scores[b] != scores[a] ? scores[b].CompareTo(scores[a]) : a.CompareTo(b));
            Matrix44d[] result = new Matrix44d[System.Math.Min(MaxMatches, order.Length)];
            for (int i = 0; i < result.Length; i++) result[i] = heads[order[i]];
            return result;
        }

        /// <summary>
        /// Disk sampling at the sampling distance; normals from the cloud, or else estimated.
        /// </summary>
        void Sample(GraphicObject go, out List<Vector3d> points, out List<Vector3d> normals)
        {
            Pointcloud pc = new Pointcloud { Points = go.Vertices, Normals = go.Normals };
            List<int> kept = pc.DiskSample(step);
            points = kept.ConvertAll(i => go.Vertices[i]);
            if (go.Normals != null)
            {
                normals = kept.ConvertAll(i => go.Normals[i].Normalized());
                return;
            }
            PointGrid grid = new PointGrid(go.Vertices, step);
            normals = points.ConvertAll(p => EstimateNormal(go.Vertices, grid.Near(p, step), p));
        }

        /// <summary>
        /// The principal axis of least spread of the neighbours, turned towards the viewpoint at
        /// the origin, as a scanner sees a surface.
        /// </summary>
        static Vector3d EstimateNormal(List<Vector3d> all, List<int> near, Vector3d p)
        {
            Vector3d c = new Vector3d();
            foreach (int i in near) c += all[i];
            c *= 1.0 / near.Count;
            double[,] cov = new double[3, 3];
            foreach (int i in near)
            {
                Vector3d d = all[i] - c;
                double[] v = { d.X, d.Y, d.Z };
                for (int r = 0; r < 3; r++)
                    for (int k = 0; k < 3; k++) cov[r, k] += v[r] * v[k];
            }
            double[] e = MathExt.Eigenvector(cov, false);
            Vector3d n = new Vector3d(e[0], e[1], e[2]).Normalized();
            return Vector3d.Dot(n, p) > 0 ? n * -1 : n;
        }

        /// <summary>
        /// The rigid transform that moves p to the origin and turns n onto the x axis.
        /// </summary>
        static Matrix44d Frame(Vector3d p, Vector3d n)
        {
            Vector3d x = new Vector3d(1, 0, 0);
            Vector3d axis = Vector3d.Cross(n, x);
            double s = axis.Length, c = Vector3d.Dot(n, x);
            Matrix44d r = s > 1e-12
                ? Matrix44d.Rotation(axis * (1 / s), System.Math.Atan2(s, c))
                : Matrix44d.Rotation(new Vector3d(0, 0, 1), c > 0 ? 0 : System.Math.PI);
            return r * Matrix44d.Translate(p * -1);
        }

        /// <summary>
        /// The angle of q about the x axis of frame.
        /// </summary>
        static double Alpha(Matrix44d frame, Vector3d q)
        {
            Vector3d v = frame * q;
            return System.Math.Atan2(v.Z, v.Y);
        }

        /// <summary>
        /// The quantised feature of a pair: distance, the angle of each normal to the joining
        /// line, and the angle between the normals.
        /// </summary>
        long Feature(Vector3d p1, Vector3d n1, Vector3d p2, Vector3d n2)
        {
            Vector3d d = p2 - p1;
            double dist = d.Length;
            d *= 1 / dist;
            return ((long)(dist / step) << 48) | ((long)(Angle(n1, d) / angleStep) << 32)
                | ((long)(Angle(n2, d) / angleStep) << 16) | (long)(Angle(n1, n2) / angleStep);
        }

        static double Angle(Vector3d a, Vector3d b)
        {
            return System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, Vector3d.Dot(a, b))));
        }
    }
}
