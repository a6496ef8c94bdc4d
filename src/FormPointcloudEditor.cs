/*
 * Loads a PLY point cloud into one shared Pointcloud, thins it with a radius or removes outliers
 * with a radius and neighbour count, and writes the result back to PLY. Every button handler works
 * on the same dst instance, so each step sees the output of the steps before it. All of them time
 * their work with one shared TicToc. The setting objects hold the parameters and are read only at
 * the moment a step runs. Every handler catches exceptions and reports them in red in the log
 * view, so they do not escape.
 */
using Pelvenex;
using Pelvenex.Controls;
using Pelvenex.MV;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TestPelvenexLib
{
    public partial class FormPointcloudEditor : Form
    {
        public class DiskSamplingSetting
        {
            /// <summary>
            /// Radius passed to dst.Simplify; 2.0 until it is changed through the settings dialog.
            /// </summary>
            public float Radius { get; set; } = 2.0f;
        }

        public class OutlierFilterSetting
        {
            public float Radius { get; set; } = 4.0f;
            /// <summary>
            /// Passed with Radius to dst.Clean as its second argument; the defaults are radius 4.0
            /// and count 4.
            /// </summary>
            public int NeiboughCount { get; set; } = 4;
        }

        DiskSamplingSetting diskSamplingSetting = new DiskSamplingSetting();
        OutlierFilterSetting outlierFilterSetting = new OutlierFilterSetting();

        TicToc tmr = new TicToc();
        /// <summary>
        /// The single cloud that every handler loads into, edits and saves. It starts as an empty
        /// new Pointcloud, so simplify, clean or save before any load act on that instance.
        /// </summary>
        Pointcloud dst = new Pointcloud();

        public FormPointcloudEditor()
        {
            InitializeComponent();
        }

        public void Log(string msg, Color color)
        {
            // Remembers where the old text ends so that, after appending and scrolling, exactly
            // the new line can be selected and coloured; e.g. with 10 characters present,
            // appending "abc" plus a newline selects 10 to 14. Earlier lines keep their own
            // colours.
            int textlength = logView.TextLength;
            logView.AppendText(msg + "\n");
            logView.SelectionStart = logView.TextLength;
            logView.ScrollToCaret();
            logView.SelectionStart = textlength;
            logView.SelectionLength = logView.TextLength - textlength;
            logView.SelectionColor = color;
        }

        private void btFilterSetting_Click(object sender, EventArgs e)
        {
            using (FormSettingEditor form = new FormSettingEditor())
            {
                // Hands this settings instance to the dialog; btSimplify_Click reads Radius from
                // the same instance at click time.
                form.Object = diskSamplingSetting;
                form.ShowDialog();
            }
        }

        private void btOutlierSetting_Click(object sender, EventArgs e)
        {
            using (FormSettingEditor form = new FormSettingEditor())
            {
                form.Object = outlierFilterSetting;
                form.ShowDialog();
            }
        }

        private void btOpenTarget_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The path is shown before reading, so it stays in the box even when the read
                    // throws.
                    tbTarget.Text = openFileDialog1.FileName;

                    // Starts the shared timer so that the following Toc measures only the read,
                    // reported in milliseconds.
                    tmr.Tic();
                    dst.Read(openFileDialog1.FileName, "ply");
                    Log("File loaded: " + dst.GetPointCount().ToString() + " points (" + tmr.Toc().ToString() + "ms)", Color.Black);
                }
            }
            catch (Exception ex)
            {
                Log("Exception: " + ex.Message, Color.Red);
            }            
        }

        private void btSimplify_Click(object sender, EventArgs e)
        {
            try
            {
                tmr.Tic();
                dst.Simplify(diskSamplingSetting.Radius);
                Log("Target pointcloud simplified in " + tmr.Toc().ToString() + " ms", Color.Black);
                Log("Target pointcloud: " + dst.GetPointCount().ToString() + " points", Color.Black);
            }
            catch (Exception ex)
            {
                Log("Exception: " + ex.Message, Color.Red);
            }
        }

        private void btRemoveOutlier_Click(object sender, EventArgs e)
        {
            try
            {
                tmr.Tic();
                // Uses both outlier settings as they stand at this click; the point count logged
                // next is read from dst after the call.
                dst.Clean(outlierFilterSetting.Radius, outlierFilterSetting.NeiboughCount);
                Log("Target pointcloud simplified in " + tmr.Toc().ToString() + " ms", Color.Black);
                Log("Target pointcloud: " + dst.GetPointCount().ToString() + " points", Color.Black);
            }
            catch (Exception ex)
            {
                Log("Exception: " + ex.Message, Color.Red);
            }
        }

        private void btSaveSimplifiedPC_Click(object sender, EventArgs e)
        {
            try
            {
                if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string path = saveFileDialog1.FileName;
                    // Writes dst as it stands after whatever simplify and clean steps have run, in
                    // PLY format.
                    dst.Write(path, "ply");
                    Log("Saved file: " + path, Color.Green);
                }
            }
            catch (Exception ex)
            {
                Log("Exception: " + ex.Message, Color.Red);
            }
        }

        private void FormPointcloudEditor_Load(object sender, EventArgs e)
        {
            
        }
    }
}
