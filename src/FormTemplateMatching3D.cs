/*
 * Finds a trained 3D model in a scene point cloud, refines each candidate pose with ICP, and then
 * searches rotations about a loaded axis for a pose with more overlap. The buttons must run in
 * order. Load Model trains the matcher and takes ICP samples, and Load Scene sets scene and makes
 * it the first viewer item. Find Matches sets the model pose and the overlap baseline, Load
 * RotationAxis fills rotaxis, and Find best match needs all of these. The handlers pass state
 * through the fields, above all the model's Transform and maxOverlapCount.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Pelvenex;
using Pelvenex.MV;
using Pelvenex.Math;
using Pelvenex.Digitize;
using Pelvenex.Controls;
using SharpGL;

namespace TestPelvenexLib
{
    public partial class FormTemplateMatching3D : Form
    {
        TemplateMatcher3D matcher = new TemplateMatcher3D();
        PointcloudViewer viewer = null;
        Pointcloud scene = null;
        RotationAxis rotaxis = null;

        ICPAligner icp = new ICPAligner();
        /// <summary>
        /// Samples taken from the model at load time and reused by every ICP call; null until a
        /// model is loaded.
        /// </summary>
        uint[] icpSamples = null;

        /// <summary>
        /// Overlap count of the latest pose; Find Matches sets it and Find best match uses it as
        /// the bar a rotation must beat.
        /// </summary>
        int maxOverlapCount = 0;

        public FormTemplateMatching3D()
        {
            InitializeComponent();
            viewer = new PointcloudViewer(glControl);
            viewer.PointSize = 2.0f;
        }
        
        private void btLoadModel_Click(object sender, EventArgs e)
        {
            try
            {
                if(openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    Pointcloud pc = Pointcloud.ReadPLY(openFileDialog1.FileName);
                    matcher.Model = pc;
                    matcher.Train();
                    // The samples come from the same cloud given to the matcher, so loading a new
                    // model also refreshes them.
                    icpSamples = icp.GetSamples(pc);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btICPSetting_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormSettingEditor form = new FormSettingEditor("ICP Settings", "", icp))
                    form.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btSetting_Click(object sender, EventArgs e)
        {
            try
            {
                using (FormSettingEditor form = new FormSettingEditor("Settings", "", matcher))
                    form.ShowDialog();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btLoadScene_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    scene = Pointcloud.ReadPLY(openFileDialog1.FileName);
                    viewer.Clear();
                    // The scene is the first viewer item; later handlers keep index 0 and replace
                    // everything after it.
                    viewer.Add(scene.GetGraphicObject(false), Color.Red);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btFindMatches_Click(object sender, EventArgs e)
        {
            try
            {
                Matrix44d[] matches = matcher.FindMatches(scene);
                Pointcloud model = matcher.Model;
                foreach (Matrix44d match in matches)
                {
                    model.Transform = match;
                    icp.Apply(scene, matcher.Model, icpSamples);
                    // Removes every item but the scene. After the loop only the last match's green
                    // model is shown, and maxOverlapCount holds that last match's overlap, not the
                    // best one.
                    viewer.Items.RemoveRange(1, viewer.Items.Count - 1);
                    viewer.Add(model.GetGraphicObject(true), Color.Green);
                    maxOverlapCount = matcher.Model.CountOverlap(scene, 2, 8);
                    // Percentage of model points that overlap, rounded to two places; e.g. 450 of
                    // 1000 points logs 45%.
                    Logger.Info("Refined overlap ratio: " + (System.Math.Round(maxOverlapCount * 100.0 / matcher.Model.GetPointCount(), 2)).ToString() + "%");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btLoadRotationAxis_Click(object sender, EventArgs e)
        {
            try
            {
                if(openFileDialog2.ShowDialog() == DialogResult.OK)
                {
                    Json json = Json.ReadFromFile(openFileDialog2.FileName);
                    rotaxis = json["RotationAxis"].To<RotationAxis>();
                    Logger.Message(rotaxis.ToString());
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }

        private void btFindBestMatch_Click(object sender, EventArgs e)
        {
            try
            {
                Pointcloud model = matcher.Model;
                Matrix44d current = model.Transform;
                Matrix44d newMod = current;
                int bestAngle = 0;

                Logger.Info("Best angle searching...");

                // Tries the odd angles 1, 3, ..., 359, 180 in all, each applied on top of the
                // starting pose rather than the previous trial.
                for(int i=1;i<360;i+=2)
                {
                    model.Transform = current * rotaxis.GetTransform(i);
                    int overlap = matcher.Model.CountOverlap(scene, 2, 8);
                    // Only a strictly greater count wins, so ties keep the earlier pose. If no
                    // angle beats the baseline, newMod stays the starting pose and ICP refines
                    // that pose.
                    if(overlap > maxOverlapCount)
                    {
                        bestAngle = i;
                        maxOverlapCount = overlap;
                        newMod = model.Transform;
                        Logger.Debug("Angle: " + i.ToString() + ", Overlap: " + overlap.ToString());
                    }
                }

                model.Transform = newMod;
                Logger.Info("Applying ICP for best match...");
                // ICP refines the chosen pose, and the overlap is then recounted so the baseline
                // matches the refined pose for the next search.
                icp.Apply(scene, matcher.Model, icpSamples);
                maxOverlapCount = matcher.Model.CountOverlap(scene, 2, 8);
                Logger.Info("Best overlap ratio: " + (System.Math.Round(maxOverlapCount * 100.0 / matcher.Model.GetPointCount(), 2)).ToString() + "%");

                viewer.Items.RemoveRange(1, viewer.Items.Count - 1);
                viewer.Add(model.GetGraphicObject(true), Color.Yellow);
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
            }
        }
    }
}
