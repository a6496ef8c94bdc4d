// Part of the replacement of the Pelvenex library, written from the bench's calls: the PLY
// reader shared by GraphicObject and Pointcloud, and the writer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Pelvenex.Math;

namespace Pelvenex
{
    internal static class Ply
    {
        /// <summary>
        /// Reads the vertex element of an ascii or binary_little_endian PLY file: x, y, z and,
        /// when present, nx, ny, nz (normals is null otherwise). Other vertex properties are
        /// skipped by their type's size, and elements after the vertices are ignored.
        /// </summary>
        public static List<Vector3d> Read(string path, out List<Vector3d> normals)
        {
            using (FileStream fs = File.OpenRead(path))
            {
                if (ReadLine(fs) != "ply")
                    throw new InvalidDataException("Not a PLY file: " + path);
                string format = null;
                int count = 0;
                bool inVertex = false;
                List<string> types = new List<string>();
                List<string> names = new List<string>();
                string line;
                while ((line = ReadLine(fs)) != "end_header")
                {
                    if (line == null)
                        throw new InvalidDataException("PLY header has no end_header: " + path);
                    string[] t = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 0) continue;
                    if (t[0] == "format") format = t[1];
                    else if (t[0] == "element")
                    {
                        inVertex = t[1] == "vertex";
                        if (inVertex) count = int.Parse(t[2], CultureInfo.InvariantCulture);
                    }
                    else if (t[0] == "property" && inVertex)
                    {
                        types.Add(t[1]);
                        names.Add(t[t.Length - 1]);
                    }
                }

                int[] xyz = { names.IndexOf("x"), names.IndexOf("y"), names.IndexOf("z") };
                int[] nxyz = { names.IndexOf("nx"), names.IndexOf("ny"), names.IndexOf("nz") };
                if (Array.IndexOf(xyz, -1) >= 0)
                    throw new InvalidDataException("PLY vertices have no x, y, z: " + path);
                bool hasNormals = Array.IndexOf(nxyz, -1) < 0;

                List<Vector3d> points = new List<Vector3d>(count);
                normals = hasNormals ? new List<Vector3d>(count) : null;
                double[] values = new double[names.Count];
                if (format == "ascii")
                {
                    StreamReader reader = new StreamReader(fs);
                    for (int v = 0; v < count; v++)
                    {
                        string[] t = reader.ReadLine().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                        for (int i = 0; i < values.Length; i++)
                            values[i] = double.Parse(t[i], CultureInfo.InvariantCulture);
                        Add(values, xyz, nxyz, points, normals);
                    }
                }
                else if (format == "binary_little_endian")
                {
                    BinaryReader reader = new BinaryReader(fs);
                    for (int v = 0; v < count; v++)
                    {
                        for (int i = 0; i < values.Length; i++)
                            values[i] = ReadValue(reader, types[i]);
                        Add(values, xyz, nxyz, points, normals);
                    }
                }
                else
                    throw new NotSupportedException("PLY format not supported: " + format);
                return points;
            }
        }

        /// <summary>
        /// Writes the points, with their normals when given, as an ascii PLY whose numbers read
        /// back to the same doubles.
        /// </summary>
        public static void Write(string path, List<Vector3d> points, List<Vector3d> normals)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("ply\nformat ascii 1.0\nelement vertex ").Append(points.Count).Append('\n');
            sb.Append("property double x\nproperty double y\nproperty double z\n");
            if (normals != null)
                sb.Append("property double nx\nproperty double ny\nproperty double nz\n");
            sb.Append("end_header\n");
            for (int i = 0; i < points.Count; i++)
            {
                sb.Append(Format(points[i]));
                if (normals != null) sb.Append(' ').Append(Format(normals[i]));
                sb.Append('\n');
            }
            File.WriteAllText(path, sb.ToString());
        }

        static string Format(Vector3d v)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R} {2:R}", v.X, v.Y, v.Z);
        }

        static void Add(double[] values, int[] xyz, int[] nxyz, List<Vector3d> points, List<Vector3d> normals)
        {
            points.Add(new Vector3d(values[xyz[0]], values[xyz[1]], values[xyz[2]]));
            if (normals != null)
                normals.Add(new Vector3d(values[nxyz[0]], values[nxyz[1]], values[nxyz[2]]));
        }

        static double ReadValue(BinaryReader r, string type)
        {
            switch (type)
            {
                case "char": case "int8": return r.ReadSByte();
                case "uchar": case "uint8": return r.ReadByte();
                case "short": case "int16": return r.ReadInt16();
                case "ushort": case "uint16": return r.ReadUInt16();
                case "int": case "int32": return r.ReadInt32();
                case "uint": case "uint32": return r.ReadUInt32();
                case "float": case "float32": return r.ReadSingle();
                case "double": case "float64": return r.ReadDouble();
                default: throw new InvalidDataException("PLY property type not supported: " + type);
            }
        }

        /// <summary>
        /// One header line read byte by byte, so that binary data after the header starts at the
        /// stream's position; null at the end of the file.
        /// </summary>
        static string ReadLine(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) != -1 && b != '\n')
                if (b != '\r') sb.Append((char)b);
            return b == -1 && sb.Length == 0 ? null : sb.ToString();
        }
    }
}
