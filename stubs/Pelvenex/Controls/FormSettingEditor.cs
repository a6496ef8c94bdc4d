// Part of the replacement of the Pelvenex library, written from the bench's calls.
using System.Windows.Forms;

namespace Pelvenex.Controls
{
    /// <summary>
    /// A dialog whose PropertyGrid edits the given object in place.
    /// </summary>
    public class FormSettingEditor : Form
    {
        private System.Windows.Forms.Label lbDescription;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Button btOK;

        public FormSettingEditor()
        {
            InitializeComponent();
        }

        public FormSettingEditor(string title, string description, object obj) : this()
        {
            Text = title;
            lbDescription.Text = description;
            lbDescription.Visible = !string.IsNullOrEmpty(description);
            Object = obj;
        }

        public object Object
        {
            get { return propertyGrid1.SelectedObject; }
            set { propertyGrid1.SelectedObject = value; }
        }

        private void InitializeComponent()
        {
            this.lbDescription = new System.Windows.Forms.Label();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.btOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbDescription
            // 
            this.lbDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbDescription.Name = "lbDescription";
            this.lbDescription.Size = new System.Drawing.Size(384, 30);
            this.lbDescription.Visible = false;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Name = "propertyGrid1";
            // 
            // btOK
            // 
            this.btOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOK.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(384, 30);
            this.btOK.Text = "OK";
            // 
            // FormSettingEditor
            // 
            this.AcceptButton = this.btOK;
            this.ClientSize = new System.Drawing.Size(384, 461);
            this.Controls.Add(this.propertyGrid1);
            this.Controls.Add(this.lbDescription);
            this.Controls.Add(this.btOK);
            this.Name = "FormSettingEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Settings";
            this.ResumeLayout(false);
        }
    }
}
