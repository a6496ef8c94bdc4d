// Part of the replacement of the Pelvenex library, written from the bench's calls: a hash grid
// of cubic cells that finds the points near a place without looking at the whole cloud.
using System.Collections.Generic;
using Pelvenex.Math;

namespace Pelvenex
{
    internal class PointGrid
    {
        readonly IList<Vector3d> points;
        readonly double cell;
        readonly Dictionary<long, List<int>> cells = new Dictionary<long, List<int>>();

        /// <summary>
        /// A grid over points; with fill, every point is in it, else only those given to Add.
        /// </summary>
        public PointGrid(IList<Vector3d> points, double cell, bool fill = true)
        {
            this.points = points;
            this.cell = cell;
            if (fill)
                for (int i = 0; i < points.Count; i++) Add(i);
        }

        public void Add(int index)
        {
            Vector3d p = points[index];
            long key = Key(Cell(p.X), Cell(p.Y), Cell(p.Z));
            List<int> list;
            if (!cells.TryGetValue(key, out list))
            {
                list = new List<int>();
                cells[key] = list;
            }
            list.Add(index);
        }

        /// <summary>
        /// The indices of the points in the grid within radius of p (distance at most radius).
        /// </summary>
        public List<int> Near(Vector3d p, double radius)
        {
            List<int> found = new List<int>();
            int reach = (int)System.Math.Ceiling(radius / cell);
            long cx = Cell(p.X), cy = Cell(p.Y), cz = Cell(p.Z);
            double r2 = radius * radius;
            for (long x = cx - reach; x <= cx + reach; x++)
                for (long y = cy - reach; y <= cy + reach; y++)
                    for (long z = cz - reach; z <= cz + reach; z++)
                    {
                        List<int> list;
                        if (!cells.TryGetValue(Key(x, y, z), out list)) continue;
                        foreach (int i in list)
                        {
                            Vector3d d = points[i] - p;
                            if (Vector3d.Dot(d, d) <= r2) found.Add(i);
                        }
                    }
            return found;
        }

        /// <summary>
        /// The index of the point nearest to p within maxDistance, or -1 where there is none.
        /// </summary>
        public int Nearest(Vector3d p, double maxDistance)
        {
            int best = -1;
            double bestD = double.MaxValue;
            foreach (int i in Near(p, maxDistance))
            {
                Vector3d d = points[i] - p;
                double d2 = Vector3d.Dot(d, d);
                if (d2 < bestD)
                {
                    bestD = d2;
                    best = i;
                }
            }
            return best;
        }

        long Cell(double v)
        {
            return (long)System.Math.Floor(v / cell);
        }

        static long Key(long x, long y, long z)
        {
            return ((x & 0x1FFFFF) << 42) | ((y & 0x1FFFFF) << 21) | (z & 0x1FFFFF);
        }
    }
}
