namespace TestPelvenexLib
{
    partial class FormPointcloudEditor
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
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.btOpenTarget = new System.Windows.Forms.Button();
            this.btSimplify = new System.Windows.Forms.Button();
            this.tbTarget = new System.Windows.Forms.TextBox();
            this.button5 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btSaveSimplifiedPC = new System.Windows.Forms.Button();
            this.logView = new System.Windows.Forms.RichTextBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.SuspendLayout();
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(12, 44);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(236, 38);
            this.button3.TabIndex = 4;
            this.button3.Text = "Simplifer Setting";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.btFilterSetting_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(12, 88);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(236, 38);
            this.button4.TabIndex = 4;
            this.button4.Text = "Outlier Setting";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.btOutlierSetting_Click);
            // 
            // btOpenTarget
            // 
            this.btOpenTarget.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOpenTarget.Location = new System.Drawing.Point(965, 6);
            this.btOpenTarget.Name = "btOpenTarget";
            this.btOpenTarget.Size = new System.Drawing.Size(52, 32);
            this.btOpenTarget.TabIndex = 2;
            this.btOpenTarget.Text = "...";
            this.btOpenTarget.UseVisualStyleBackColor = true;
            this.btOpenTarget.Click += new System.EventHandler(this.btOpenTarget_Click);
            // 
            // btSimplify
            // 
            this.btSimplify.Location = new System.Drawing.Point(254, 44);
            this.btSimplify.Name = "btSimplify";
            this.btSimplify.Size = new System.Drawing.Size(292, 37);
            this.btSimplify.TabIndex = 7;
            this.btSimplify.Text = "Simplify target";
            this.btSimplify.UseVisualStyleBackColor = true;
            this.btSimplify.Click += new System.EventHandler(this.btSimplify_Click);
            // 
            // tbTarget
            // 
            this.tbTarget.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTarget.Font = new System.Drawing.Font("Consolas", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbTarget.Location = new System.Drawing.Point(107, 6);
            this.tbTarget.Name = "tbTarget";
            this.tbTarget.Size = new System.Drawing.Size(852, 31);
            this.tbTarget.TabIndex = 1;
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(254, 87);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(292, 37);
            this.button5.TabIndex = 7;
            this.button5.Text = "Remove target outlier";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.btRemoveOutlier_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Target";
            // 
            // btSaveSimplifiedPC
            // 
            this.btSaveSimplifiedPC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btSaveSimplifiedPC.Location = new System.Drawing.Point(552, 44);
            this.btSaveSimplifiedPC.Name = "btSaveSimplifiedPC";
            this.btSaveSimplifiedPC.Size = new System.Drawing.Size(465, 80);
            this.btSaveSimplifiedPC.TabIndex = 7;
            this.btSaveSimplifiedPC.Text = "Save target";
            this.btSaveSimplifiedPC.UseVisualStyleBackColor = true;
            this.btSaveSimplifiedPC.Click += new System.EventHandler(this.btSaveSimplifiedPC_Click);
            // 
            // logView
            // 
            this.logView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logView.BackColor = System.Drawing.Color.Silver;
            this.logView.Font = new System.Drawing.Font("Consolas", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logView.Location = new System.Drawing.Point(12, 132);
            this.logView.Name = "logView";
            this.logView.ReadOnly = true;
            this.logView.Size = new System.Drawing.Size(1005, 615);
            this.logView.TabIndex = 0;
            this.logView.Text = "";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "PLY File|*.ply";
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.Filter = "PLY File|*.ply";
            // 
            // FormPointcloudEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1029, 759);
            this.Controls.Add(this.logView);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.btSaveSimplifiedPC);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btOpenTarget);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.btSimplify);
            this.Controls.Add(this.tbTarget);
            this.Name = "FormPointcloudEditor";
            this.Text = "FormPointcloudEditor";
            this.Load += new System.EventHandler(this.FormPointcloudEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button btOpenTarget;
        private System.Windows.Forms.Button btSimplify;
        private System.Windows.Forms.TextBox tbTarget;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btSaveSimplifiedPC;
        private System.Windows.Forms.RichTextBox logView;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    }
}
