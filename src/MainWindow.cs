/*
 * Start window of the test bench: five buttons stacked 36 pixels apart in one column, four of
 * which open a new non-modal window of a point-cloud or projector tool on every click, while the
 * fifth runs a calibration check by constructing a Test object and logs the outcome through
 * Logger.
 */
using System;
using System.Windows.Forms;

using Pelvenex;

namespace TestPelvenexLib
{
    /// <summary>
    /// The start window: one button per tool, each opening a new window of it, and one that runs
    /// the calibration check.
    /// </summary>
    public class MainWindow : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button btViewer;
        private System.Windows.Forms.Button btEditor;
        private System.Windows.Forms.Button btMatching;
        private System.Windows.Forms.Button btProjector;
        private System.Windows.Forms.Button btCalibrationCheck;
        private System.ComponentModel.IContainer components = null;

        public MainWindow() : base()
        {
            InitializeComponent();
        }

        private void btViewer_Click(object sender, EventArgs e)
        {
            // Show returns at once, so each click adds another independent window and several can
            // be open together.
            new FormPointcloudViewer().Show();
        }

        private void btEditor_Click(object sender, EventArgs e)
        {
            new FormPointcloudEditor().Show();
        }

        private void btMatching_Click(object sender, EventArgs e)
        {
            new FormTemplateMatching3D().Show();
        }

        private void btProjector_Click(object sender, EventArgs e)
        {
            new FormProjectorControl().Show();
        }

        private void btCalibrationCheck_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception from the Test constructor skips the done message; only its message
                // is logged as an error and the window stays usable.
                new Test();
                Logger.Message("Calibration check done");
            }
            catch (Exception exception)
            {
                Logger.Error(exception.Message);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btViewer = new System.Windows.Forms.Button();
            this.btEditor = new System.Windows.Forms.Button();
            this.btMatching = new System.Windows.Forms.Button();
            this.btProjector = new System.Windows.Forms.Button();
            this.btCalibrationCheck = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btViewer
            // 
            this.btViewer.Location = new System.Drawing.Point(12, 12);
            this.btViewer.Name = "btViewer";
            this.btViewer.Size = new System.Drawing.Size(200, 30);
            this.btViewer.TabIndex = 0;
            this.btViewer.Text = "Pointcloud Viewer";
            this.btViewer.UseVisualStyleBackColor = true;
            this.btViewer.Click += new System.EventHandler(this.btViewer_Click);
            // 
            // btEditor
            // 
            this.btEditor.Location = new System.Drawing.Point(12, 48);
            this.btEditor.Name = "btEditor";
            this.btEditor.Size = new System.Drawing.Size(200, 30);
            this.btEditor.TabIndex = 1;
            this.btEditor.Text = "Pointcloud Editor";
            this.btEditor.UseVisualStyleBackColor = true;
            this.btEditor.Click += new System.EventHandler(this.btEditor_Click);
            // 
            // btMatching
            // 
            this.btMatching.Location = new System.Drawing.Point(12, 84);
            this.btMatching.Name = "btMatching";
            this.btMatching.Size = new System.Drawing.Size(200, 30);
            this.btMatching.TabIndex = 2;
            this.btMatching.Text = "Template Matching 3D";
            this.btMatching.UseVisualStyleBackColor = true;
            this.btMatching.Click += new System.EventHandler(this.btMatching_Click);
            // 
            // btProjector
            // 
            this.btProjector.Location = new System.Drawing.Point(12, 120);
            this.btProjector.Name = "btProjector";
            this.btProjector.Size = new System.Drawing.Size(200, 30);
            this.btProjector.TabIndex = 3;
            this.btProjector.Text = "Projector Control";
            this.btProjector.UseVisualStyleBackColor = true;
            this.btProjector.Click += new System.EventHandler(this.btProjector_Click);
            // 
            // btCalibrationCheck
            // 
            this.btCalibrationCheck.Location = new System.Drawing.Point(12, 156);
            this.btCalibrationCheck.Name = "btCalibrationCheck";
            this.btCalibrationCheck.Size = new System.Drawing.Size(200, 30);
            this.btCalibrationCheck.TabIndex = 4;
            this.btCalibrationCheck.Text = "Calibration check";
            this.btCalibrationCheck.UseVisualStyleBackColor = true;
            this.btCalibrationCheck.Click += new System.EventHandler(this.btCalibrationCheck_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 198);
            this.Controls.Add(this.btViewer);
            this.Controls.Add(this.btEditor);
            this.Controls.Add(this.btMatching);
            this.Controls.Add(this.btProjector);
            this.Controls.Add(this.btCalibrationCheck);
            this.Name = "MainWindow";
            this.Text = "TestPelvenexLib";
            this.ResumeLayout(false);

        }
    }
}
