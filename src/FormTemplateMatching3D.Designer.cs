namespace TestPelvenexLib
{
    partial class FormTemplateMatching3D
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.glControl = new SharpGL.OpenGLControl();
            this.btLoadModel = new System.Windows.Forms.Button();
            this.btLoadScene = new System.Windows.Forms.Button();
            this.btFindMatches = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.btSetting = new System.Windows.Forms.Button();
            this.btLoadRotationAxis = new System.Windows.Forms.Button();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.btFindBestMatch = new System.Windows.Forms.Button();
            this.btICPSettings = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.glControl)).BeginInit();
            this.SuspendLayout();
            // 
            // glControl
            // 
            this.glControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.glControl.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.glControl.DrawFPS = false;
            this.glControl.Location = new System.Drawing.Point(12, 73);
            this.glControl.Name = "glControl";
            this.glControl.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.glControl.RenderContextType = SharpGL.RenderContextType.DIBSection;
            this.glControl.RenderTrigger = SharpGL.RenderTrigger.TimerBased;
            this.glControl.Size = new System.Drawing.Size(895, 644);
            this.glControl.TabIndex = 0;
            // 
            // btLoadModel
            // 
            this.btLoadModel.Location = new System.Drawing.Point(12, 12);
            this.btLoadModel.Name = "btLoadModel";
            this.btLoadModel.Size = new System.Drawing.Size(77, 23);
            this.btLoadModel.TabIndex = 1;
            this.btLoadModel.Text = "Load Model";
            this.btLoadModel.UseVisualStyleBackColor = true;
            this.btLoadModel.Click += new System.EventHandler(this.btLoadModel_Click);
            // 
            // btLoadScene
            // 
            this.btLoadScene.Location = new System.Drawing.Point(95, 12);
            this.btLoadScene.Name = "btLoadScene";
            this.btLoadScene.Size = new System.Drawing.Size(77, 23);
            this.btLoadScene.TabIndex = 1;
            this.btLoadScene.Text = "Load Scene";
            this.btLoadScene.UseVisualStyleBackColor = true;
            this.btLoadScene.Click += new System.EventHandler(this.btLoadScene_Click);
            // 
            // btFindMatches
            // 
            this.btFindMatches.Location = new System.Drawing.Point(178, 12);
            this.btFindMatches.Name = "btFindMatches";
            this.btFindMatches.Size = new System.Drawing.Size(103, 23);
            this.btFindMatches.TabIndex = 1;
            this.btFindMatches.Text = "Find Matches";
            this.btFindMatches.UseVisualStyleBackColor = true;
            this.btFindMatches.Click += new System.EventHandler(this.btFindMatches_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "PLY Files|*.PLY";
            // 
            // btSetting
            // 
            this.btSetting.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btSetting.Location = new System.Drawing.Point(783, 12);
            this.btSetting.Name = "btSetting";
            this.btSetting.Size = new System.Drawing.Size(124, 23);
            this.btSetting.TabIndex = 1;
            this.btSetting.Text = "Matcher Settings";
            this.btSetting.UseVisualStyleBackColor = true;
            this.btSetting.Click += new System.EventHandler(this.btSetting_Click);
            // 
            // btLoadRotationAxis
            // 
            this.btLoadRotationAxis.Location = new System.Drawing.Point(287, 12);
            this.btLoadRotationAxis.Name = "btLoadRotationAxis";
            this.btLoadRotationAxis.Size = new System.Drawing.Size(123, 23);
            this.btLoadRotationAxis.TabIndex = 2;
            this.btLoadRotationAxis.Text = "Load RotationAxis";
            this.btLoadRotationAxis.UseVisualStyleBackColor = true;
            this.btLoadRotationAxis.Click += new System.EventHandler(this.btLoadRotationAxis_Click);
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.Filter = "JSON files|*.JSON";
            // 
            // btFindBestMatch
            // 
            this.btFindBestMatch.Location = new System.Drawing.Point(416, 12);
            this.btFindBestMatch.Name = "btFindBestMatch";
            this.btFindBestMatch.Size = new System.Drawing.Size(123, 23);
            this.btFindBestMatch.TabIndex = 2;
            this.btFindBestMatch.Text = "Find best match";
            this.btFindBestMatch.UseVisualStyleBackColor = true;
            this.btFindBestMatch.Click += new System.EventHandler(this.btFindBestMatch_Click);
            // 
            // btICPSettings
            // 
            this.btICPSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btICPSettings.Location = new System.Drawing.Point(783, 41);
            this.btICPSettings.Name = "btICPSettings";
            this.btICPSettings.Size = new System.Drawing.Size(124, 23);
            this.btICPSettings.TabIndex = 1;
            this.btICPSettings.Text = "ICP Settings";
            this.btICPSettings.UseVisualStyleBackColor = true;
            this.btICPSettings.Click += new System.EventHandler(this.btICPSetting_Click);
            // 
            // FormTemplateMatching3D
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(919, 729);
            this.Controls.Add(this.btFindBestMatch);
            this.Controls.Add(this.btLoadRotationAxis);
            this.Controls.Add(this.btICPSettings);
            this.Controls.Add(this.btSetting);
            this.Controls.Add(this.btFindMatches);
            this.Controls.Add(this.btLoadScene);
            this.Controls.Add(this.btLoadModel);
            this.Controls.Add(this.glControl);
            this.Name = "FormTemplateMatching3D";
            this.Text = "Template Matching 3D";
            ((System.ComponentModel.ISupportInitialize)(this.glControl)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private SharpGL.OpenGLControl glControl;
        private System.Windows.Forms.Button btLoadModel;
        private System.Windows.Forms.Button btLoadScene;
        private System.Windows.Forms.Button btFindMatches;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button btSetting;
        private System.Windows.Forms.Button btLoadRotationAxis;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.Button btFindBestMatch;
        private System.Windows.Forms.Button btICPSettings;
    }
}
