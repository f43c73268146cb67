/*
 * Shows a fixed dialog whose bold label joins the strings from Global.GetAssemblyAttributes. If
 * that has not run, the missing strings concatenate as empty. OK closes it with DialogResult.OK.
 */
using System.Windows.Forms;

namespace MyNamespace
{
    /// <summary>
    /// About dialog: the program's names, version and web page.
    /// </summary>
    public class AboutForm : Form
    {
        private Label labelAbout;
        private Button buttonOK;
        public AboutForm()
        {
            InitializeComponent();
            labelAbout.Text = Global.name1 + "\n" + Global.name2 + "\n" + Global.version + "\n\n" +
                Global.author + "\n" + Global.address + "\n\n" + Global.programURL;
            Text = "About " + Global.title;
        }
        private void InitializeComponent()
        {
            this.labelAbout = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelAbout.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold);
            this.labelAbout.Location = new System.Drawing.Point(16, 16);
            this.labelAbout.Name = "labelAbout";
            this.labelAbout.Size = new System.Drawing.Size(392, 160);
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(184, 184);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(56, 24);
            this.buttonOK.Text = "OK";
            this.AcceptButton = this.buttonOK;
            this.ClientSize = new System.Drawing.Size(424, 220);
            this.Controls.Add(this.labelAbout);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
