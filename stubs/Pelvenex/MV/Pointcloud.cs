// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System;
using System.Collections.Generic;
using Pelvenex.Math;

namespace Pelvenex.MV
{
    /// <summary>
    /// Points with their normals when known (Normals is null otherwise), and a Transform that
    /// places them; the normals stay beside their points through every step.
    /// </summary>
    public class Pointcloud
    {
        internal List<Vector3d> Points = new List<Vector3d>();
        internal List<Vector3d> Normals;

        public Matrix44d Transform { get; set; } = new Matrix44d();

        public static Pointcloud ReadPLY(string path)
        {
            Pointcloud pc = new Pointcloud();
            pc.Read(path, "ply");
            return pc;
        }

        /// <summary>
        /// Replaces the content with the file's points; the Transform is the identity again.
        /// </summary>
        public void Read(string path, string format)
        {
            CheckFormat(format);
            Points = Ply.Read(path, out Normals);
            Transform = new Matrix44d();
        }

        public void Write(string path, string format)
        {
            CheckFormat(format);
            Ply.Write(path, Points, Normals);
        }

        public int GetPointCount()
        {
            return Points.Count;
        }

        /// <summary>
        /// Disk sampling, greedy in point order: a point stays only if no point already kept
        /// lies within radius.
        /// </summary>
        public void Simplify(double radius)
        {
            Keep(DiskSample(radius));
        }

        /// <summary>
        /// The indices that Simplify keeps.
        /// </summary>
        internal List<int> DiskSample(double radius)
        {
            PointGrid kept = new PointGrid(Points, radius, false);
            List<int> keep = new List<int>();
            for (int i = 0; i < Points.Count; i++)
            {
                if (kept.Near(Points[i], radius).Count > 0) continue;
                kept.Add(i);
                keep.Add(i);
            }
            return keep;
        }

        /// <summary>
        /// The diagonal of the bounding box of the points.
        /// </summary>
        internal double Diameter()
        {
            GraphicObject go = new GraphicObject(Points, null);
            go.CalcBoundingBox();
            return (go.Max - go.Min).Length;
        }

        /// <summary>
        /// Removes every point that has fewer than count other points within radius, counted on
        /// the cloud as it was before this step.
        /// </summary>
        public void Clean(double radius, int count)
        {
            PointGrid grid = new PointGrid(Points, radius);
            List<int> keep = new List<int>();
            for (int i = 0; i < Points.Count; i++)
                if (grid.Near(Points[i], radius).Count - 1 >= count) keep.Add(i);
            Keep(keep);
        }

        public GraphicObject GetGraphicObject(bool transformed)
        {
            if (!transformed)
                return new GraphicObject(new List<Vector3d>(Points), Normals == null ? null : new List<Vector3d>(Normals));
            return new GraphicObject(TransformedPoints(), Normals == null ? null : Normals.ConvertAll(Transform.Rotate));
        }

        /// <summary>
        /// How many of the points, under Transform, have at least count points of other, under
        /// other's Transform, within radius.
        /// </summary>
        public int CountOverlap(Pointcloud other, double radius, int count)
        {
            PointGrid grid = new PointGrid(other.TransformedPoints(), radius);
            int n = 0;
            foreach (Vector3d p in TransformedPoints())
                if (grid.Near(p, radius).Count >= count) n++;
            return n;
        }

        internal List<Vector3d> TransformedPoints()
        {
            Matrix44d t = Transform;
            return Points.ConvertAll(p => t * p);
        }

        void Keep(List<int> indices)
        {
            Points = indices.ConvertAll(i => Points[i]);
            if (Normals != null)
                Normals = indices.ConvertAll(i => Normals[i]);
        }

        static void CheckFormat(string format)
        {
            if (!string.Equals(format, "ply", StringComparison.OrdinalIgnoreCase))
                throw new NotSupportedException("Point cloud format not supported: " + format);
        }
    }
}
