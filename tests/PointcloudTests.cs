/*
 * Tests the point-cloud editor, PLY input and output, and the viewer form. PlaneWithOutliers
 * writes a slightly bumpy 40 × 40 grid plus three far points. The editor test runs simplify,
 * outlier removal and save, in that order, on the form's private dst cloud, and checks each stage
 * geometrically and against the log. Other tests read a binary PLY with extra properties, check
 * the messages for bad input, and drive the viewer's paint and mouse handlers by reflection to
 * test saving and restoring the view. The last test confirms that the settings dialogs edit the
 * form's own setting objects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Pelvenex;
using Pelvenex.Controls;
using Pelvenex.Math;
using Pelvenex.MV;
using TestPelvenexLib;
using Xunit;

namespace Tests
{
    public class PointcloudTests
    {
        /// <summary>
        /// A 20 x 20 plane of points 0.5 apart, normals up, and three lone points far off.
        /// </summary>
        static string PlaneWithOutliers(string dir, out List<Vector3d> points)
        {
            // The grid has 1600 points spaced 0.5 apart, covering 0..19.5 on x and y. The three
            // outliers bring the total to 1603.
            points = new List<Vector3d>();
            List<Vector3d> normals = new List<Vector3d>();
            for (int i = 0; i < 40; i++)
                for (int j = 0; j < 40; j++)
                    points.Add(new Vector3d(i * 0.5, j * 0.5, 0.01 * ((i * 7 + j * 3) % 5)));
            points.Add(new Vector3d(100, 0, 0));
            points.Add(new Vector3d(0, 100, 0));
            points.Add(new Vector3d(-50, -50, 30));
            foreach (Vector3d p in points) normals.Add(new Vector3d(0, 0, 1));
            return TestUtil.WritePly(dir, "plane.ply", points, normals);
        }

        static double Distance(Vector3d a, Vector3d b)
        {
            return (a - b).Length;
        }

        [Fact]
        public void EditorSimplifiesThenRemovesOutliersThenSaves()
        {
            string dir = TestUtil.TempFolder();
            List<Vector3d> original;
            string path = PlaneWithOutliers(dir, out original);
            using (FormPointcloudEditor form = new FormPointcloudEditor())
            {
                Pointcloud dst = TestUtil.Get<Pointcloud>(form, "dst");
                // Reads into the form's own dst so that the button handlers work on this cloud.
                dst.Read(path, "ply");
                RichTextBox log = TestUtil.Get<RichTextBox>(form, "logView");

                TestUtil.Click(form, "btSimplify_Click");
                List<Vector3d> kept = dst.GetGraphicObject(false).Vertices;
                Assert.Contains("Target pointcloud: " + kept.Count + " points", log.Text);
                // Simplification must keep between 30 and 1603 / 4 = 400 points.
                Assert.InRange(kept.Count, 30, original.Count / 4);
                // Kept points must be more than 2.0 apart, and every original point must lie
                // within 2.0 of a kept one. The three outliers have no neighbour within 2.0, so
                // they must survive this step.
                for (int i = 0; i < kept.Count; i++)
                    for (int j = i + 1; j < kept.Count; j++)
                        Assert.True(Distance(kept[i], kept[j]) > 2.0);
                foreach (Vector3d p in original)
                    Assert.Contains(kept, k => Distance(k, p) <= 2.0);

                TestUtil.Click(form, "btRemoveOutlier_Click");
                List<Vector3d> clean = dst.GetGraphicObject(false).Vertices;
                Assert.Contains("Target pointcloud: " + clean.Count + " points", log.Text);
                foreach (Vector3d p in kept)
                {
                    // For each simplified point, count the other simplified points within 4.0; the
                    // -1 drops the point itself. A point survives outlier removal exactly when it
                    // has at least 4 such neighbours. The outliers have none.
                    int near = kept.FindAll(k => Distance(k, p) <= 4.0).Count - 1;
                    Assert.Equal(near >= 4, clean.Contains(p));
                }
                // Every remaining point lies in the plane's region, which confirms that all three
                // far points are gone.
                Assert.True(clean.TrueForAll(p => p.X >= 0 && p.X < 50 && p.Y >= 0 && p.Y < 50));

                string saved = Path.Combine(dir, "saved.ply");
                // Writing and reading back must reproduce the cleaned vertices and the normals
                // exactly, element by element.
                dst.Write(saved, "ply");
                GraphicObject back = GraphicObject.ReadPLY(saved);
                Assert.Equal(clean, back.Vertices);
                Assert.Equal(dst.GetGraphicObject(false).Normals, back.Normals);
            }
        }

        [Fact]
        public void BinaryPlyWithColoursReadsAsAscii()
        {
            string dir = TestUtil.TempFolder();
            // All six coordinates are exactly representable as float. That lets the float-typed x
            // and z, and the ascii file, compare equal to the doubles.
            List<Vector3d> points = new List<Vector3d> { new Vector3d(1.5, -2, 3.25), new Vector3d(0, 0.5, -7) };
            string ascii = TestUtil.WritePly(dir, "a.ply", points, null);
            string binary = Path.Combine(dir, "b.ply");
            using (BinaryWriter w = new BinaryWriter(File.Create(binary)))
            {
                // The header ends lines with \r\n while WritePly uses \n, so both line endings are
                // exercised. The uchar before x and the short after z must be skipped, with their
                // sizes taken into account.
                w.Write(System.Text.Encoding.ASCII.GetBytes("ply\r\nformat binary_little_endian 1.0\r\nelement vertex 2\r\n"
                    + "property uchar red\r\nproperty float x\r\nproperty double y\r\nproperty float z\r\nproperty short s\r\nend_header\r\n"));
                foreach (Vector3d p in points)
                {
                    w.Write((byte)200);
                    w.Write((float)p.X);
                    w.Write(p.Y);
                    w.Write((float)p.Z);
                    w.Write((short)-1);
                }
            }
            Assert.Equal(points, Pointcloud.ReadPLY(ascii).GetGraphicObject(false).Vertices);
            GraphicObject go = GraphicObject.ReadPLY(binary);
            Assert.Equal(points, go.Vertices);
            // The header has no nx, ny, nz, so Normals is expected to be null rather than empty.
            Assert.Null(go.Normals);
            go.CalcBoundingBox();
            // The centre is the middle of the bounding box: x (0 + 1.5)/2 = 0.75, y (-2 + 0.5)/2 =
            // -0.75, z (3.25 - 7)/2 = -1.875.
            Assert.Equal("(0.75, -0.75, -1.875)", go.Center.ToString());
        }

        [Fact]
        public void BadInputThrowsWithAMessage()
        {
            string dir = TestUtil.TempFolder();
            string text = Path.Combine(dir, "x.ply");
            File.WriteAllText(text, "not a point cloud");
            Assert.Contains("Not a PLY file", Assert.Throws<InvalidDataException>(() => Pointcloud.ReadPLY(text)).Message);
            // This header is valid but declares only property a, so reading must fail on the
            // missing coordinates.
            File.WriteAllText(text, "ply\nformat ascii 1.0\nelement vertex 1\nproperty float a\nend_header\n1\n");
            Assert.Contains("no x, y, z", Assert.Throws<InvalidDataException>(() => GraphicObject.ReadPLY(text)).Message);
            // A format other than ply is expected to throw NotSupportedException.
            Assert.Throws<NotSupportedException>(() => new Pointcloud().Read(text, "xyz"));
        }

        static void Mouse(Control c, string method, MouseButtons button, int x, int y, int delta = 0)
        {
            // Calls the protected OnMouse… method of Control with a single click at (x, y) and the
            // given wheel delta, as if the event had arrived from Windows.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new MouseEventArgs(button, 1, x, y, delta) });
        }

        static string View(PointcloudViewer viewer)
        {
            // Serializes the viewer's view under "View" and returns the text, so two views can be
            // compared as strings.
            Json j = new Json();
            viewer.Write(j["View"]);
            return j.ToString();
        }

        [Fact]
        public void ViewerShowsGreenAndRestoresTheSavedView()
        {
            // Each form runs in a fresh working directory. The old one is restored in finally so
            // later tests are not affected.
            string old = Directory.GetCurrentDirectory();
            string dir = TestUtil.TempFolder();
            List<Vector3d> points;
            string path = PlaneWithOutliers(dir, out points);
            try
            {
                Directory.SetCurrentDirectory(dir);
                using (FormPointcloudViewer form = new FormPointcloudViewer())
                {
                    PointcloudViewer viewer = TestUtil.Get<PointcloudViewer>(form, "viewer");
                    Control gl = TestUtil.Get<Control>(form, "glControl");
                    GraphicObject go = GraphicObject.ReadPLY(path);
                    viewer.Clear();
                    viewer.Add(go, Color.Green);

                    using (Bitmap bmp = new Bitmap(gl.Width, gl.Height))
                    using (Graphics g = Graphics.FromImage(bmp))
                    {
                        // Invokes the protected OnPaint directly, drawing into a bitmap instead of
                        // the screen.
                        typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(gl, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, gl.Width, gl.Height)) });
                        int green = 0;
                        // Samples every second pixel and counts pure green ones (G above 50, no
                        // red or blue). More than 100 shows the green cloud was drawn.
                        for (int x = 0; x < bmp.Width; x += 2)
                            for (int y = 0; y < bmp.Height; y += 2)
                            {
                                Color c = bmp.GetPixel(x, y);
                                if (c.G > 50 && c.R == 0 && c.B == 0) green++;
                            }
                        Assert.True(green > 100);
                    }

                    TestUtil.Click(form, "btSaveview_Click");
                    string saved = View(viewer);
                    // The form must be shown, since a hidden control cannot take focus and the
                    // mouse-down is expected to focus it.
                    form.Show();
                    Mouse(gl, "OnMouseDown", MouseButtons.Left, 10, 10);
                    Assert.True(gl.Focused);
                    // A left drag from (10,10) to (60,30), followed by one wheel notch of 120,
                    // must change the view from the saved one.
                    Mouse(gl, "OnMouseMove", MouseButtons.Left, 60, 30);
                    Mouse(gl, "OnMouseUp", MouseButtons.Left, 60, 30);
                    Mouse(gl, "OnMouseWheel", MouseButtons.None, 60, 30, 120);
                    Assert.NotEqual(saved, View(viewer));
                    // Loading must restore the saved view exactly, as compared through its
                    // serialized text.
                    TestUtil.Click(form, "btLoadview_Click");
                    Assert.Equal(saved, View(viewer));
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }

        [Fact]
        public void LoadViewWithNoSavedFileLogsAnError()
        {
            string old = Directory.GetCurrentDirectory();
            try
            {
                Directory.SetCurrentDirectory(TestUtil.TempFolder());
                using (FormPointcloudViewer form = new FormPointcloudViewer())
                    Assert.Contains("[ERROR]", TestUtil.Capture(() => TestUtil.Click(form, "btLoadview_Click")));
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }

        [Fact]
        public void SettingButtonsEditTheSettingsObjectInPlace()
        {
            using (FormPointcloudEditor form = new FormPointcloudEditor())
            {
                object seen = null;
                // The first dialog sets Radius to 5. The second sees the same object still holding
                // 5, which shows the dialog edits the form's field in place.
                TestUtil.InDialog(form, "btFilterSetting_Click", d => ((FormPointcloudEditor.DiskSamplingSetting)d.Object).Radius = 5.0f);
                TestUtil.InDialog(form, "btFilterSetting_Click", d => seen = d.Object);
                Assert.Same(TestUtil.Get<object>(form, "diskSamplingSetting"), seen);
                Assert.Equal(5.0f, ((FormPointcloudEditor.DiskSamplingSetting)seen).Radius);
                TestUtil.InDialog(form, "btOutlierSetting_Click", d => seen = d.Object);
                Assert.Same(TestUtil.Get<object>(form, "outlierFilterSetting"), seen);
            }
        }
    }
}
