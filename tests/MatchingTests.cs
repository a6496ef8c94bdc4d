/*
 * Tests 3D template matching on synthetic data. Model and Box build an asymmetric block-and-tower
 * surface. Files writes it twice: once as the model, and once placed by the fixed pose Known
 * beside random clutter, as the scene. Loaded fills a FormTemplateMatching3D's private matcher,
 * ICP samples, scene and viewer as its load buttons would. The matching tests click a private
 * handler, capture the console log, and check that the model's Transform ends within a small mean
 * distance of Known. They also read overlap ratios from the log. Other tests cover missing input,
 * the settings dialogs, ICP alone and CountOverlap's rules.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Pelvenex;
using Pelvenex.Controls;
using Pelvenex.Digitize;
using Pelvenex.Math;
using Pelvenex.MV;
using TestPelvenexLib;
using Xunit;

namespace Tests
{
    public class MatchingTests
    {
        /// <summary>
        /// An asymmetric model: the faces of a 40 x 20 x 10 block and of a 10 x 10 x 15 tower on
        /// one corner, one point per unit, with their outward normals.
        /// </summary>
        static void Model(List<Vector3d> points, List<Vector3d> normals)
        {
            // The base block spans (0,0,0) to (40,20,10); through Box it yields 2·41·21 + 2·41·9 +
            // 2·19·9 = 2802 points.
            Box(points, normals, new Vector3d(0, 0, 0), new Vector3d(40, 20, 10));
            // The tower sits on the block's corner and rises from z 10 to 25. Its bottom face
            // repeats the block's top-face points over 0..10 × 0..10, with opposite normals. It
            // adds 242 + 308 + 252 = 802 points, so the model has 3604 in all.
            Box(points, normals, new Vector3d(0, 0, 10), new Vector3d(10, 10, 25));
        }

        /// <summary>
        /// Samples the surface of the axis-aligned box from a to b at unit steps. Each face is
        /// written with its opposite face, and every point gets the outward normal of its face, so
        /// points and normals stay index-aligned.
        /// </summary>
        static void Box(List<Vector3d> points, List<Vector3d> normals, Vector3d a, Vector3d b)
        {
            // The bottom and top faces use inclusive bounds on both axes, so they carry all edges
            // and corners. For the 40 × 20 block that is 41 · 21 points per face.
            for (double u = a.X; u <= b.X; u++)
                for (double v = a.Y; v <= b.Y; v++)
                {
                    points.Add(new Vector3d(u, v, a.Z)); normals.Add(new Vector3d(0, 0, -1));
                    points.Add(new Vector3d(u, v, b.Z)); normals.Add(new Vector3d(0, 0, 1));
                }
            // Here w runs strictly between a.Z and b.Z, because the rows at the two z limits
            // already came from the bottom and top faces.
            for (double u = a.X; u <= b.X; u++)
                for (double w = a.Z + 1; w < b.Z; w++)
                {
                    points.Add(new Vector3d(u, a.Y, w)); normals.Add(new Vector3d(0, -1, 0));
                    points.Add(new Vector3d(u, b.Y, w)); normals.Add(new Vector3d(0, 1, 0));
                }
            // The x faces also skip v at a.Y and b.Y, because the vertical edges there were
            // already added by the y faces. No surface point is emitted twice within one box.
            for (double v = a.Y + 1; v < b.Y; v++)
                for (double w = a.Z + 1; w < b.Z; w++)
                {
                    points.Add(new Vector3d(a.X, v, w)); normals.Add(new Vector3d(-1, 0, 0));
                    points.Add(new Vector3d(b.X, v, w)); normals.Add(new Vector3d(1, 0, 0));
                }
        }

        /// <summary>
        /// The pose the tests must recover: a rotation by 0.7 about the normalized (1,2,3) axis,
        /// combined with a translation by (100,50,-20). Files builds the scene with it, and every
        /// Apart check measures against it.
        /// </summary>
        static readonly Matrix44d Known = Matrix44d.Translate(new Vector3d(100, 50, -20))
            * Matrix44d.Rotation(new Vector3d(1, 2, 3).Normalized(), 0.7);

        /// <summary>
        /// The model's file, and a scene of the model under Known beside a plane of clutter.
        /// </summary>
        static void Files(string dir, out string model, out string scene)
        {
            List<Vector3d> points = new List<Vector3d>(), normals = new List<Vector3d>();
            Model(points, normals);
            model = TestUtil.WritePly(dir, "model.ply", points, normals);
            // Points are moved by the full Known, but normals only by Known.Rotate, because a
            // direction must not pick up the translation.
            List<Vector3d> sp = points.ConvertAll(p => Known * p), sn = normals.ConvertAll(Known.Rotate);
            // The fixed seed makes the clutter identical on every run, so a pass or fail can be
            // reproduced.
            Random rnd = new Random(1);
            for (int i = 0; i < 3000; i++)
            {
                // The clutter is 3000 points in a thin slab: x 150..210, y 0..60, z 0..1, all with
                // upward normals.
                sp.Add(new Vector3d(150 + rnd.NextDouble() * 60, rnd.NextDouble() * 60, rnd.NextDouble()));
                sn.Add(new Vector3d(0, 0, 1));
            }
            scene = TestUtil.WritePly(dir, "scene.ply", sp, sn);
        }

        /// <summary>
        /// The mean distance between the model's points placed by a and by b.
        /// </summary>
        static double Apart(Pointcloud model, Matrix44d a, Matrix44d b)
        {
            // Averages, over the model's vertices, the distance between each vertex moved by a and
            // the same vertex moved by b. Identical poses give 0. An empty cloud gives 0/0 = NaN,
            // which fails every < check.
            double sum = 0;
            List<Vector3d> points = model.GetGraphicObject(false).Vertices;
            foreach (Vector3d p in points) sum += (a * p - b * p).Length;
            return sum / points.Count;
        }

        static double Ratio(string log, string label)
        {
            // Uses the last occurrence of label, so the final value logged wins. It reads up to
            // the next '%'; for example, "Refined overlap ratio: 97.5%" gives 97.5.
            int i = log.LastIndexOf(label) + label.Length;
            return double.Parse(log.Substring(i, log.IndexOf('%', i) - i));
        }

        /// <summary>
        /// The form with the model and scene loaded as btLoadModel and btLoadScene load them.
        /// </summary>
        static FormTemplateMatching3D Loaded(string dir, out Pointcloud model)
        {
            // Builds the two files in dir and loads them into the form's private state, so the
            // search handlers can run without the file dialogs.
            string modelPath, scenePath;
            Files(dir, out modelPath, out scenePath);
            FormTemplateMatching3D form = new FormTemplateMatching3D();
            model = Pointcloud.ReadPLY(modelPath);
            TemplateMatcher3D matcher = TestUtil.Get<TemplateMatcher3D>(form, "matcher");
            matcher.Model = model;
            matcher.Train();
            TestUtil.Set(form, "icpSamples", TestUtil.Get<ICPAligner>(form, "icp").GetSamples(model));
            Pointcloud scene = Pointcloud.ReadPLY(scenePath);
            TestUtil.Set(form, "scene", scene);
            PointcloudViewer viewer = TestUtil.Get<PointcloudViewer>(form, "viewer");
            // Clearing and then adding the scene makes it item 0. The handlers' model drawing is
            // then found at Items[1], which the tests check.
            viewer.Clear();
            viewer.Add(scene.GetGraphicObject(false), Color.Red);
            return form;
        }

        [Fact]
        public void FindMatchesPlacesTheModelWhereItLies()
        {
            Pointcloud model;
            using (FormTemplateMatching3D form = Loaded(TestUtil.TempFolder(), out model))
            {
                // Capture collects everything the handler logs. The log is passed as each
                // assertion's message so a failure shows it.
                string log = TestUtil.Capture(() => TestUtil.Click(form, "btFindMatches_Click"));
                // The found pose must place the model within 0.1 units on average of where Known
                // places it.
                Assert.True(Apart(model, model.Transform, Known) < 0.1, log);
                Assert.True(Ratio(log, "Refined overlap ratio: ") > 90, log);
                PointcloudViewer viewer = TestUtil.Get<PointcloudViewer>(form, "viewer");
                // After a successful match, the model is expected to be drawn in green as the
                // second viewer item.
                Assert.Equal(Color.Green, viewer.Items[1].Color);
            }
        }

        [Fact]
        public void FindBestMatchTurnsTheModelBackAboutTheAxis()
        {
            string dir = TestUtil.TempFolder();
            Pointcloud model;
            using (FormTemplateMatching3D form = Loaded(dir, out model))
            {
                string axisPath = Path.Combine(dir, "axis.json");
                // The axis passes through (20,10,0), the centre of the block's footprint, along
                // +z. Its direction (0,0,2) is deliberately not unit length.
                File.WriteAllText(axisPath, "{\"RotationAxis\": {\"Point\": {\"X\": 20, \"Y\": 10, \"Z\": 0}, \"Direction\": {\"X\": 0, \"Y\": 0, \"Z\": 2}}}");
                RotationAxis axis = Json.ReadFromFile(axisPath)["RotationAxis"].To<RotationAxis>();
                TestUtil.Set(form, "rotaxis", axis);
                // The model starts turned by -61 about the axis and then placed by Known. The
                // search must find the 61 that undoes the turn.
                model.Transform = Known * axis.GetTransform(-61);
                // The model is added by hand as item 1. The test later requires exactly two items
                // with item 1 recoloured yellow, so the handler must reuse this item rather than
                // add one.
                Viewer(form).Items.Add(new PointcloudViewer.Item { Object = model.GetGraphicObject(true), Color = Color.Green });
                // The percentage of model points that overlap the scene at the turned pose, using
                // radius 2 and count 8. The best match must exceed it by more than 50 points.
                double before = model.CountOverlap(TestUtil.Get<Pointcloud>(form, "scene"), 2, 8) * 100.0 / model.GetPointCount();
                TestUtil.Set(form, "maxOverlapCount", 0);

                string log = TestUtil.Capture(() => TestUtil.Click(form, "btFindBestMatch_Click"));
                // The log is expected to report an angle whose text starts with 61 followed by a
                // comma.
                Assert.Contains("[DEBUG] Angle: 61,", log);
                Assert.True(Apart(model, model.Transform, Known) < 0.1, log);
                Assert.True(Ratio(log, "Best overlap ratio: ") > before + 50, log);
                Assert.Equal(Color.Yellow, Viewer(form).Items[1].Color);
                Assert.Equal(2, Viewer(form).Items.Count);
            }
        }

        static PointcloudViewer Viewer(FormTemplateMatching3D form)
        {
            return TestUtil.Get<PointcloudViewer>(form, "viewer");
        }

        [Fact]
        public void SearchesWithoutTheirInputLogAnError()
        {
            // A fresh form has no trained model and no scene, so both search buttons must log an
            // error instead of throwing.
            using (FormTemplateMatching3D form = new FormTemplateMatching3D())
            {
                Assert.Contains("[ERROR] No trained model", TestUtil.Capture(() => TestUtil.Click(form, "btFindMatches_Click")));
                Assert.Contains("[ERROR]", TestUtil.Capture(() => TestUtil.Click(form, "btFindBestMatch_Click")));
                // Training a matcher whose Model was never set must throw
                // InvalidOperationException.
                Assert.Throws<InvalidOperationException>(() => new TemplateMatcher3D().Train());
            }
        }

        [Fact]
        public void SettingButtonsShowTheMatcherAndTheIcp()
        {
            using (FormTemplateMatching3D form = new FormTemplateMatching3D())
            {
                object seen = null;
                string title = null;
                // InDialog runs the lambda while the modal editor is open, so its Object and Text
                // are read before it closes.
                TestUtil.InDialog(form, "btICPSetting_Click", d => { seen = d.Object; title = d.Text; });
                Assert.Same(TestUtil.Get<ICPAligner>(form, "icp"), seen);
                Assert.Equal("ICP Settings", title);
                TestUtil.InDialog(form, "btSetting_Click", d => seen = d.Object);
                Assert.Same(TestUtil.Get<TemplateMatcher3D>(form, "matcher"), seen);
            }
        }

        /// <summary>
        /// Tests ICP on its own, without the coarse search, starting close to the true pose.
        /// </summary>
        [Fact]
        public void IcpConvergesFromASmallOffset()
        {
            string dir = TestUtil.TempFolder();
            string modelPath, scenePath;
            Files(dir, out modelPath, out scenePath);
            Pointcloud model = Pointcloud.ReadPLY(modelPath), scene = Pointcloud.ReadPLY(scenePath);
            ICPAligner icp = new ICPAligner();
            uint[] samples = icp.GetSamples(model);
            // The sample count must be at least 100 and no more than the aligner's SampleCount
            // setting.
            Assert.InRange(samples.Length, 100, icp.SampleCount);
            // The start pose is Known with a 0.08 turn about z on the model side and a
            // (1.5,-1,0.5) shift on the scene side. Apply must bring it within 0.05, which is
            // tighter than the full search's 0.1.
            model.Transform = Matrix44d.Translate(new Vector3d(1.5, -1, 0.5)) * Known * Matrix44d.Rotation(new Vector3d(0, 0, 1), 0.08);
            icp.Apply(scene, model, samples);
            Assert.True(Apart(model, model.Transform, Known) < 0.05);
        }

        [Fact]
        public void CountOverlapNeedsBothRadiusAndCount()
        {
            string dir = TestUtil.TempFolder();
            // Example: from (0,0,0), the other cloud's points lie at 1, 1.5 and 3. Within radius 2
            // there are two neighbours, so count 2 counts the origin (1), count 3 does not (0),
            // and radius 1.2 leaves one neighbour (0). (50,0,0) has none in any of these cases.
            Pointcloud one = Pointcloud.ReadPLY(TestUtil.WritePly(dir, "one.ply", new List<Vector3d> { new Vector3d(0, 0, 0), new Vector3d(50, 0, 0) }, null));
            Pointcloud other = Pointcloud.ReadPLY(TestUtil.WritePly(dir, "other.ply",
                new List<Vector3d> { new Vector3d(1, 0, 0), new Vector3d(0, 1.5, 0), new Vector3d(3, 0, 0) }, null));
            Assert.Equal(1, one.CountOverlap(other, 2, 2));
            Assert.Equal(0, one.CountOverlap(other, 2, 3));
            Assert.Equal(0, one.CountOverlap(other, 1.2, 2));
            // Moving other by 49 shows that its Transform is applied. From (50,0,0) the points now
            // lie at 0, about 1.80 and 2, all within 3.5, so count 3 gives 1. The origin is about
            // 49 or more from all of them.
            other.Transform = Matrix44d.Translate(new Vector3d(49, 0, 0));
            Assert.Equal(1, one.CountOverlap(other, 3.5, 3));
        }
    }
}
