/*
 * Checks the main window. Each tool button must open its form, and the calibration check must log
 * an error until an x.txt is present and then report done. It also tests
 * MathExt.CalcTransformMatrix2, which fits a 2 × 3 affine map to paired points and rejects too few
 * or unpaired points.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Pelvenex;
using Pelvenex.Math;
using TestPelvenexLib;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void ButtonsOpenTheirTools()
        {
            using (MainWindow main = new MainWindow())
            {
                // Maps each private click handler to the form type it must open.
                var expected = new Dictionary<string, Type>
                {
                    { "btViewer_Click", typeof(FormPointcloudViewer) },
                    { "btEditor_Click", typeof(FormPointcloudEditor) },
                    { "btMatching_Click", typeof(FormTemplateMatching3D) },
                    { "btProjector_Click", typeof(FormProjectorControl) }
                };
                foreach (var pair in expected)
                {
                    TestUtil.Click(main, pair.Key);
                    Form opened = null;
                    // The opened form is found among Application.OpenForms. It is closed before
                    // the next button, so each check sees only its own form.
                    foreach (Form f in Application.OpenForms)
                        if (f.GetType() == pair.Value) opened = f;
                    Assert.NotNull(opened);
                    opened.Close();
                }
            }
        }

        [Fact]
        public void CalibrationCheckRunsWithXtxtAndFailsWithout()
        {
            string old = Directory.GetCurrentDirectory();
            string dir = TestUtil.TempFolder();
            try
            {
                // A fresh working directory guarantees that x.txt is absent for the first click.
                Directory.SetCurrentDirectory(dir);
                using (MainWindow main = new MainWindow())
                {
                    Assert.Contains("[ERROR]", TestUtil.Capture(() => TestUtil.Click(main, "btCalibrationCheck_Click")));
                    // A six-number list under transform_matrix1 is enough for the check to report
                    // done.
                    File.WriteAllText("x.txt", "{\"transform_matrix1\": [2, 0, 1, 0, 3, -1]}");
                    Assert.Contains("[MESSAGE] Calibration check done", TestUtil.Capture(() => TestUtil.Click(main, "btCalibrationCheck_Click")));
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(old);
            }
        }

        [Fact]
        public void AffineFitRecoversAKnownMap()
        {
            // Five points give more pairs than the six unknowns need. The targets follow x' = 2x -
            // 0.5y + 3 and y' = 0.25x + 1.5y - 7 exactly, so the fit must match to 9 decimals.
            Vector2d[] src = { new Vector2d(0, 0), new Vector2d(10, 0), new Vector2d(0, 10), new Vector2d(7, 3), new Vector2d(-4, 9) };
            List<Vector2d> dst = new List<Vector2d>();
            foreach (Vector2d p in src)
                dst.Add(new Vector2d(2 * p.X - 0.5 * p.Y + 3, 0.25 * p.X + 1.5 * p.Y - 7));
            Matrix23d f = MathExt.CalcTransformMatrix2(src, dst);
            // Row i produces output coordinate i, with columns x, y and the constant term.
            double[,] want = { { 2, -0.5, 3 }, { 0.25, 1.5, -7 } };
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                    Assert.Equal(want[i, j], f[i, j], 9);

            // Moving the column point (1,2) gives 2 - 1 + 3 = 4 and 0.25 + 3 - 7 = -3.75.
            Matrixd moved = Matrixd.Transform(new double[,] { { 1 }, { 2 } }, f);
            Assert.Equal(2 - 1 + 3, moved[0, 0], 9);
            Assert.Equal(0.25 + 3 - 7, moved[1, 0], 9);
        }

        [Fact]
        public void AffineFitRejectsTooFewOrUnpairedPoints()
        {
            Vector2d[] two = { new Vector2d(0, 0), new Vector2d(1, 0) };
            // Two point pairs are too few for an affine fit and must be rejected.
            Assert.Throws<ArgumentException>(() => MathExt.CalcTransformMatrix2(two, new List<Vector2d>(two)));
            Vector2d[] three = { new Vector2d(0, 0), new Vector2d(1, 0), new Vector2d(0, 1) };
            // Three source points with only two targets are unpaired and must also throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => MathExt.CalcTransformMatrix2(three, new List<Vector2d>(two)));
        }
    }
}
