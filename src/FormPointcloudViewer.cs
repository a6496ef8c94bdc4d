/*
 * Shows one PLY file at a time in an OpenGL control through a PointcloudViewer with lighting on.
 * It can save the view under the View key of a JSON file at a fixed path and restore it from
 * there. Errors from any button go to Logger.Error.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelvenex;
using Pelvenex.Math;
using Pelvenex.Controls;
using SharpGL;

namespace TestPelvenexLib
{
    public partial class FormPointcloudViewer : Form
    {
        PointcloudViewer viewer = null;

        public FormPointcloudViewer()
        {
            InitializeComponent();            
            // Created after InitializeComponent because it needs the glControl instance that
            // method builds.
            viewer = new PointcloudViewer(glControl);
            viewer.EnableLightning = true;            
        }

        private void btOpen_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Logger.Message("Loading file " + openFileDialog1.FileName);
                    GraphicObject go = GraphicObject.ReadPLY(openFileDialog1.FileName);
                    go.CalcBoundingBox();
                    Logger.Message("DONE");
                    Logger.Debug("Vertex count: " + go.VertexCount.ToString());
                    Logger.Debug("Center: " + go.Center.ToString());
                    // Clearing first leaves only the newly loaded object in the view, drawn in
                    // green.
                    viewer.Clear();
                    viewer.Add(go, Color.Green);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSaveview_Click(object sender, EventArgs e)
        {
            try
            {
                Json j = new Json();
                viewer.Write(j["View"]);
                // Uses the same fixed path and View key that btLoadview_Click reads, so the two
                // buttons round-trip a view.
                j.Save(@"D:\view.json");
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btLoadview_Click(object sender, EventArgs e)
        {
            try
            {
                Json j = new Json();
                j.Load(@"D:\view.json");
                viewer.Read(j["View"]);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
