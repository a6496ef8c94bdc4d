/*
 * A WinForms window for finding projectors, connecting to one and driving it. Refresh fills m_prjs
 * and the combo box in the same order, so Connect can use the selected index to pick the device.
 * After connecting, the device object is shown in a PropertyGrid for editing, and the Apply, Start
 * and Stop buttons call it only while IsConnected is true. Every handler reports progress and
 * exceptions through Log.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Pelvenex.HW;

namespace TestPelvenexLib
{
    public class FormProjectorControl : System.Windows.Forms.Form
    {
        /// <summary>
        /// Devices from the last successful refresh. Index i matches combo box item i. The array
        /// stays null until Refresh first succeeds, and Refresh is the only place that adds items.
        /// </summary>
        private DeviceInfo[] m_prjs;
        private System.Windows.Forms.ComboBox cbbProjectorList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btRefresh;
        private System.Windows.Forms.Button btConnect;
        private System.Windows.Forms.Button btApplyParams;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button btStartSequence;
        private System.Windows.Forms.Button btStopSequence;
        private System.Windows.Forms.RichTextBox logView;
        /// <summary>
        /// The one device object for the form's lifetime. It enumerates devices, connects, and is
        /// the object the grid edits.
        /// </summary>
        private ProjectorDevice m_prj = new ProjectorDevice(ProjectorType.DMD4500);
        private System.ComponentModel.IContainer components = null;

        public FormProjectorControl() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Appends the line, scrolls to the end, then selects exactly the appended text to colour
        /// it. With 10 characters already present and msg "Done!", start is 10 and the selection
        /// covers 6 characters, including the newline. The selection stays on that text afterwards.
        /// </summary>
        public void Log(string msg, Color color)
        {
            int start = logView.TextLength;
            logView.AppendText(msg + "\n");
            logView.SelectionStart = logView.TextLength;
            logView.ScrollToCaret();

            logView.SelectionStart = start;
            logView.SelectionLength = logView.TextLength - start;
            logView.SelectionColor = color;
            
        }

        private void ProjectorControl_Load(object sender, EventArgs e)
        {

        }

        private void btRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                cbbProjectorList.Items.Clear();
                // If GetDevices throws, the list is already empty but m_prjs keeps the previous
                // array.
                m_prjs = m_prj.GetDevices();
                Log("Detected " + m_prjs.Length.ToString() + " projectors", Color.Blue);
                foreach (var prj in m_prjs)
                {
                    Log(" + " + prj.GetString("Name") + "@" + prj.GetString("Path"),Color.Black);
                    cbbProjectorList.Items.Add(prj.GetString("Path"));
                }
                // Preselecting the first entry lets Connect work without a manual choice.
                if (cbbProjectorList.Items.Count > 0) cbbProjectorList.SelectedIndex = 0;
            }
            catch (Exception exception)
            {
                Log(exception.Message, Color.Red);
            }

        }

        private void btConnect_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing listed or selected, or with text typed into the list, SelectedIndex
                // is -1 and must not index m_prjs.
                if (cbbProjectorList.SelectedIndex >= 0)
                {
                    Log("Connecting to " + cbbProjectorList.Text, Color.Blue);
                    // A false result logs nothing further. On success the device is reset before
                    // the grid is bound to it.
                    if (m_prj.Connect(m_prjs[cbbProjectorList.SelectedIndex]))
                    {
                        Log("Connected", Color.Green);
                        Log("Resetting device...", Color.Blue);
                        m_prj.Reset();
                        Log("Done!", Color.Green);
                        // Edits made in the grid go straight into m_prj's properties; Apply then
                        // calls Invalidate on it.
                        propertyGrid1.SelectedObject = m_prj;
                    }

                }
            }
            catch (Exception exception)
            {
                Log(exception.Message, Color.Red);
            }
        }

        private void btApplyParams_Click(object sender, EventArgs e)
        {
            try
            {
                Log("Applying changes...", Color.Blue);
                // When not connected the call is skipped but "Done!" is still logged, as in the
                // Start and Stop handlers.
                if (m_prj.IsConnected)
                    m_prj.Invalidate();
                Log("Done!", Color.Green);
            }
            catch (Exception exception)
            {
                Log(exception.Message, Color.Red);
            }
        }

        private void btStartSequence_Click(object sender, EventArgs e)
        {
            try
            {
                Log("Starting pattern sequence..", Color.Blue);
                if (m_prj.IsConnected)
                    m_prj.StartPatternSequence();
                Log("Done!", Color.Green);
            }
            catch (Exception exception)
            {
                Log(exception.Message, Color.Red);
            }
        }

        private void btStopSequence_Click(object sender, EventArgs e)
        {
            try
            {
                Log("Stopping pattern sequence..", Color.Blue);
                if (m_prj.IsConnected)
                    m_prj.StopPatternSequence();
                Log("Done!", Color.Green);
            }
            catch (Exception exception)
            {
                Log(exception.Message, Color.Red);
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

        /// <summary>
        /// The list and grid stretch horizontally, and Refresh and Connect stay at the top right.
        /// The three action buttons sit in a row at y 339, and the log below them stretches in both
        /// directions.
        /// </summary>
        private void InitializeComponent()
        {
            this.cbbProjectorList = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btRefresh = new System.Windows.Forms.Button();
            this.btConnect = new System.Windows.Forms.Button();
            this.btApplyParams = new System.Windows.Forms.Button();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.btStartSequence = new System.Windows.Forms.Button();
            this.btStopSequence = new System.Windows.Forms.Button();
            this.logView = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // cbbProjectorList
            // 
            this.cbbProjectorList.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbbProjectorList.FormattingEnabled = true;
            this.cbbProjectorList.Location = new System.Drawing.Point(77, 6);
            this.cbbProjectorList.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.cbbProjectorList.Name = "cbbProjectorList";
            this.cbbProjectorList.Size = new System.Drawing.Size(505, 21);
            this.cbbProjectorList.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Projector list";
            // 
            // btRefresh
            // 
            this.btRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btRefresh.Location = new System.Drawing.Point(584, 4);
            this.btRefresh.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btRefresh.Name = "btRefresh";
            this.btRefresh.Size = new System.Drawing.Size(95, 30);
            this.btRefresh.TabIndex = 2;
            this.btRefresh.Text = "Refresh";
            this.btRefresh.UseVisualStyleBackColor = true;
            this.btRefresh.Click += new System.EventHandler(this.btRefresh_Click);
            // 
            // btConnect
            // 
            this.btConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btConnect.Location = new System.Drawing.Point(683, 4);
            this.btConnect.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btConnect.Name = "btConnect";
            this.btConnect.Size = new System.Drawing.Size(95, 30);
            this.btConnect.TabIndex = 2;
            this.btConnect.Text = "Connect";
            this.btConnect.UseVisualStyleBackColor = true;
            this.btConnect.Click += new System.EventHandler(this.btConnect_Click);
            // 
            // btApplyParams
            // 
            this.btApplyParams.Location = new System.Drawing.Point(8, 339);
            this.btApplyParams.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btApplyParams.Name = "btApplyParams";
            this.btApplyParams.Size = new System.Drawing.Size(117, 34);
            this.btApplyParams.TabIndex = 2;
            this.btApplyParams.Text = "Apply";
            this.btApplyParams.UseVisualStyleBackColor = true;
            this.btApplyParams.Click += new System.EventHandler(this.btApplyParams_Click);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.propertyGrid1.LineColor = System.Drawing.SystemColors.ControlDark;
            this.propertyGrid1.Location = new System.Drawing.Point(8, 38);
            this.propertyGrid1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(771, 292);
            this.propertyGrid1.TabIndex = 3;
            // 
            // btStartSequence
            // 
            this.btStartSequence.Location = new System.Drawing.Point(129, 339);
            this.btStartSequence.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btStartSequence.Name = "btStartSequence";
            this.btStartSequence.Size = new System.Drawing.Size(117, 34);
            this.btStartSequence.TabIndex = 2;
            this.btStartSequence.Text = "Start Sequence";
            this.btStartSequence.UseVisualStyleBackColor = true;
            this.btStartSequence.Click += new System.EventHandler(this.btStartSequence_Click);
            // 
            // btStopSequence
            // 
            this.btStopSequence.Location = new System.Drawing.Point(249, 339);
            this.btStopSequence.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.btStopSequence.Name = "btStopSequence";
            this.btStopSequence.Size = new System.Drawing.Size(117, 34);
            this.btStopSequence.TabIndex = 2;
            this.btStopSequence.Text = "Stop Sequence";
            this.btStopSequence.UseVisualStyleBackColor = true;
            this.btStopSequence.Click += new System.EventHandler(this.btStopSequence_Click);
            // 
            // logView
            // 
            this.logView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logView.BackColor = System.Drawing.Color.Silver;
            this.logView.Font = new System.Drawing.Font("Consolas", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logView.Location = new System.Drawing.Point(8, 376);
            this.logView.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.logView.Name = "logView";
            this.logView.Size = new System.Drawing.Size(772, 267);
            this.logView.TabIndex = 4;
            this.logView.Text = "";
            // 
            // FormProjectorControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(788, 650);
            this.Controls.Add(this.logView);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.btStopSequence);
            this.Controls.Add(this.btStartSequence);
            this.Controls.Add(this.btApplyParams);
            this.Controls.Add(this.btConnect);
            this.Controls.Add(this.btRefresh);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbbProjectorList);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "FormProjectorControl";
            this.Text = "ProjectorControl";
            this.Load += new System.EventHandler(this.ProjectorControl_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
