// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System.Collections.Generic;
using Pelvenex.Math;

namespace Pelvenex
{
    /// <summary>
    /// Vertices to show, with their normals when known (null otherwise).
    /// </summary>
    public class GraphicObject
    {
        public List<Vector3d> Vertices { get; private set; }
        public List<Vector3d> Normals { get; private set; }
        public Vector3d Min { get; private set; }
        public Vector3d Max { get; private set; }
        public Vector3d Center { get; private set; }

        internal GraphicObject(List<Vector3d> vertices, List<Vector3d> normals)
        {
            Vertices = vertices;
            Normals = normals;
        }

        public int VertexCount
        {
            get { return Vertices.Count; }
        }

        public static GraphicObject ReadPLY(string path)
        {
            List<Vector3d> normals;
            List<Vector3d> vertices = Ply.Read(path, out normals);
            return new GraphicObject(vertices, normals);
        }

        /// <summary>
        /// Computes Min, Max and their middle, Center.
        /// </summary>
        public void CalcBoundingBox()
        {
            Vector3d min = new Vector3d(double.MaxValue, double.MaxValue, double.MaxValue);
            Vector3d max = min * -1;
            foreach (Vector3d v in Vertices)
            {
                min = new Vector3d(System.Math.Min(min.X, v.X), System.Math.Min(min.Y, v.Y), System.Math.Min(min.Z, v.Z));
                max = new Vector3d(System.Math.Max(max.X, v.X), System.Math.Max(max.Y, v.Y), System.Math.Max(max.Z, v.Z));
            }
            Min = min;
            Max = max;
            Center = (min + max) * 0.5;
        }
    }
}
