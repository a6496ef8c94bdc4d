namespace TestPelvenexLib
{
    partial class FormPointcloudViewer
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
            this.btOpen = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.glControl = new SharpGL.OpenGLControl();
            this.btSaveview = new System.Windows.Forms.Button();
            this.btLoadview = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.glControl)).BeginInit();
            this.SuspendLayout();
            // 
            // btOpen
            // 
            this.btOpen.Location = new System.Drawing.Point(0, 0);
            this.btOpen.Name = "btOpen";
            this.btOpen.Size = new System.Drawing.Size(75, 23);
            this.btOpen.TabIndex = 0;
            this.btOpen.Text = "Open";
            this.btOpen.UseVisualStyleBackColor = true;
            this.btOpen.Click += new System.EventHandler(this.btOpen_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "PLY|*.ply";
            // 
            // glControl
            // 
            this.glControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.glControl.BackColor = System.Drawing.Color.Black;
            this.glControl.DrawFPS = true;
            this.glControl.Location = new System.Drawing.Point(0, 29);
            this.glControl.Name = "glControl";
            this.glControl.OpenGLVersion = SharpGL.Version.OpenGLVersion.OpenGL2_1;
            this.glControl.RenderContextType = SharpGL.RenderContextType.DIBSection;
            this.glControl.RenderTrigger = SharpGL.RenderTrigger.Manual;
            this.glControl.Size = new System.Drawing.Size(954, 690);
            this.glControl.TabIndex = 1;
            // 
            // btSaveview
            // 
            this.btSaveview.Location = new System.Drawing.Point(81, 0);
            this.btSaveview.Name = "btSaveview";
            this.btSaveview.Size = new System.Drawing.Size(75, 23);
            this.btSaveview.TabIndex = 2;
            this.btSaveview.Text = "Save view";
            this.btSaveview.UseVisualStyleBackColor = true;
            this.btSaveview.Click += new System.EventHandler(this.btSaveview_Click);
            // 
            // btLoadview
            // 
            this.btLoadview.Location = new System.Drawing.Point(162, 0);
            this.btLoadview.Name = "btLoadview";
            this.btLoadview.Size = new System.Drawing.Size(75, 23);
            this.btLoadview.TabIndex = 2;
            this.btLoadview.Text = "Load view";
            this.btLoadview.UseVisualStyleBackColor = true;
            this.btLoadview.Click += new System.EventHandler(this.btLoadview_Click);
            // 
            // FormPointcloudViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(952, 717);
            this.Controls.Add(this.btLoadview);
            this.Controls.Add(this.btSaveview);
            this.Controls.Add(this.btOpen);
            this.Controls.Add(this.glControl);
            this.Name = "FormPointcloudViewer";
            this.Text = "FormPointcloudViewer";
            ((System.ComponentModel.ISupportInitialize)(this.glControl)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button btOpen;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private SharpGL.OpenGLControl glControl;
        private System.Windows.Forms.Button btSaveview;
        private System.Windows.Forms.Button btLoadview;
    }
}
