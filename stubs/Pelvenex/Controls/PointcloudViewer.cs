// Part of the replacement of the Pelvenex library, written from the bench's calls: a point cloud
// view that paints on the OpenGLControl stand-in with System.Drawing.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Pelvenex.Math;
using SharpGL;

namespace Pelvenex.Controls
{
    public class PointcloudViewer
    {
        public class Item
        {
            public GraphicObject Object;
            public Color Color;
        }

        const int ShadeLevels = 8;

        readonly OpenGLControl control;
        double yaw, pitch, zoom = 1;
        Point dragStart;
        bool dragging;

        public List<Item> Items { get; } = new List<Item>();

        /// <summary>
        /// Shades points that have normals by the angle between normal and view direction.
        /// </summary>
        public bool EnableLightning { get; set; }

        /// <summary>
        /// The size of a point in pixels.
        /// </summary>
        public float PointSize { get; set; } = 1.0f;

        public PointcloudViewer(OpenGLControl control)
        {
            this.control = control;
            control.Paint += control_Paint;
            control.MouseDown += control_MouseDown;
            control.MouseMove += control_MouseMove;
            control.MouseUp += (s, e) => dragging = false;
            control.MouseWheel += control_MouseWheel;
        }

        public void Clear()
        {
            Items.Clear();
            control.Invalidate();
        }

        public void Add(GraphicObject go, Color color)
        {
            go.CalcBoundingBox();
            Items.Add(new Item { Object = go, Color = color });
            control.Invalidate();
        }

        /// <summary>
        /// Stores the view (its rotation and zoom) in node.
        /// </summary>
        public void Write(Json node)
        {
            JObject o = (JObject)node.Token;
            o["Yaw"] = yaw;
            o["Pitch"] = pitch;
            o["Zoom"] = zoom;
        }

        public void Read(Json node)
        {
            JObject o = (JObject)node.Token;
            yaw = (double)o["Yaw"];
            pitch = (double)o["Pitch"];
            zoom = (double)o["Zoom"];
            control.Invalidate();
        }

        void control_MouseDown(object sender, MouseEventArgs e)
        {
            control.Focus();
            if (e.Button != MouseButtons.Left) return;
            dragging = true;
            dragStart = e.Location;
        }

        void control_MouseMove(object sender, MouseEventArgs e)
        {
            if (!dragging) return;
            yaw += (e.X - dragStart.X) * 0.5;
            pitch += (e.Y - dragStart.Y) * 0.5;
            dragStart = e.Location;
            control.Invalidate();
        }

        void control_MouseWheel(object sender, MouseEventArgs e)
        {
            zoom *= e.Delta > 0 ? 1.1 : 1 / 1.1;
            control.Invalidate();
        }

        /// <summary>
        /// Projects every vertex through the view about the centre of all items' bounding box,
        /// scaled so that the box fits the control.
        /// </summary>
        void control_Paint(object sender, PaintEventArgs e)
        {
            if (Items.Count == 0) return;
            List<Vector3d> corners = new List<Vector3d>();
            foreach (Item item in Items)
            {
                corners.Add(item.Object.Min);
                corners.Add(item.Object.Max);
            }
            GraphicObject box = new GraphicObject(corners, null);
            box.CalcBoundingBox();
            Vector3d center = box.Center;
            double radius = System.Math.Max((box.Max - box.Min).Length / 2, 1e-9);
            double scale = zoom * System.Math.Min(control.Width, control.Height) / (2 * radius);
            Matrix44d view = Matrix44d.Rotation(new Vector3d(1, 0, 0), pitch * System.Math.PI / 180)
                * Matrix44d.Rotation(new Vector3d(0, 1, 0), yaw * System.Math.PI / 180);
            float size = PointSize, half = size / 2;

            foreach (Item item in Items)
            {
                Brush[] brushes = new Brush[ShadeLevels + 1];
                for (int l = 0; l <= ShadeLevels; l++)
                {
                    double f = 0.3 + 0.7 * l / ShadeLevels;
                    brushes[l] = new SolidBrush(Color.FromArgb((int)(item.Color.R * f), (int)(item.Color.G * f), (int)(item.Color.B * f)));
                }
                List<Vector3d> vertices = item.Object.Vertices, normals = item.Object.Normals;
                bool shade = EnableLightning && normals != null;
                for (int i = 0; i < vertices.Count; i++)
                {
                    Vector3d v = view.Rotate(vertices[i] - center);
                    int level = shade
                        ? (int)(System.Math.Abs(view.Rotate(normals[i].Normalized()).Z) * ShadeLevels)
                        : ShadeLevels;
                    e.Graphics.FillRectangle(brushes[level],
                        (float)(control.Width / 2 + v.X * scale) - half, (float)(control.Height / 2 - v.Y * scale) - half, size, size);
                }
                foreach (Brush b in brushes) b.Dispose();
            }
        }
    }
}
