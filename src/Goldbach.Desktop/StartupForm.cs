/*
 * Startup window that shows an introduction and collects five run settings: prime table length,
 * results table size, primes per cycle, cycles per status and execution priority. Each edit trims
 * spaces, checks its box against a fixed range, records the result in a static flag and calls
 * SetFonts, which bolds the valid boxes and enables Run only when all five flags hold. A valid
 * priority edit takes effect at once through Global.SetPriority. Run parses the boxes, hides this
 * form and hands the values and the form to RunForm.Run.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MyNamespace
{
    /// <summary>
    /// Initial form: loads on start up.
    /// </summary>
    public class StartupForm : Form
    {
        private Button buttonDefault, buttonExit, buttonRun;
        private Label labelQSize, labelRSize, labelJLim, labelCyc, labelPri;
        private RichTextBox richTextIntro;
        private TextBox textBoxQSize, textBoxRSize, textBoxJLim, textBoxCyc, textBoxPri;
        /// <summary>
        /// Validity flags, one per text box, each set by its TextChanged handler and combined by
        /// SetFonts.
        /// </summary>
        private static bool bqSize, brSize, bjLim, bcyc, bpri;
        /// <summary>
        /// Cleared before each run; if it is set when RunForm.Run returns, the click handler
        /// disposes this form.
        /// </summary>
        public static bool flagAbort;
        private Container components = null;
        public StartupForm()
        {
            InitializeComponent();
            // The priority is reset before SetDefault, which copies Global.pri into the priority
            // box.
            Global.SetPriority(-1);
            // Needs the controls that InitializeComponent created; setting each box's text fires
            // its TextChanged handler.
            SetDefault();
            // Runs before the lines below read Global's name, version, author and address fields.
            Global.GetAssemblyAttributes();
            Global.programURL = "http://www.programs.example/Goldbach/";
            Pr("");
            Pr("   " + Global.name1);
            Pr("   " + Global.name2);
            Pr("   " + Global.version);
            Pr("   " + Global.author);
            Pr("   " + Global.address);
            Pr("");
            Pr("This program computes terms for The On-Line Encyclopedia of Integer");
            Pr("Sequences maintained by N. J. A. Sloane. See:");
            Pr("   http://www.research.att.com/~njas/sequences/");
            Pr("");
            Pr("The sequence generates is:");
            Pr("");
            Pr("724,724,859,1024,1024,1024,1024,1126,1336,1336,1468,1468,1468,1489,");
            Pr("1489,1489,1546,1609,1609,1636,1648,1816,1877,1877,2011,2029,2206,2224,...");
            Pr("");
            Pr("For every integer m > a(n), 2m can be decomposed into at least n unordered sums");
            Pr("of two primes. Goldbach's conjecture is equivalent to the case when n = 1, a(1)");
            Pr("= 1, but for large n there appears to be many decompositions guaranteed. This");
            Pr("sequence relies on a heuristic calculation and there is no proof that it is");
            Pr("correct.");
            Pr("");
            Pr("See: http://mathworld.wolfram.com/GoldbachConjecture.html");
            Pr("");
            Pr("The latest version of this program and all of its source files can be");
            Pr("downloaded from " + Global.programURL + " .");
            // Replaces the placeholder title set in InitializeComponent.
            Text = Global.title + " - Startup";
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The Escape handler is attached to every control and to the form so it works wherever
        /// focus is; the box texts set here match SetDefault.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(StartupForm));
            this.buttonExit = new System.Windows.Forms.Button();
            this.buttonRun = new System.Windows.Forms.Button();
            this.richTextIntro = new System.Windows.Forms.RichTextBox();
            this.labelQSize = new System.Windows.Forms.Label();
            this.labelRSize = new System.Windows.Forms.Label();
            this.labelJLim = new System.Windows.Forms.Label();
            this.textBoxQSize = new System.Windows.Forms.TextBox();
            this.textBoxRSize = new System.Windows.Forms.TextBox();
            this.textBoxJLim = new System.Windows.Forms.TextBox();
            this.labelCyc = new System.Windows.Forms.Label();
            this.textBoxCyc = new System.Windows.Forms.TextBox();
            this.buttonDefault = new System.Windows.Forms.Button();
            this.textBoxPri = new System.Windows.Forms.TextBox();
            this.labelPri = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.buttonExit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonExit.Location = new System.Drawing.Point(635, 416);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(40, 24);
            this.buttonExit.TabIndex = 1;
            this.buttonExit.Text = "Exit";
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            this.buttonExit.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.buttonRun.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonRun.Location = new System.Drawing.Point(584, 416);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(40, 23);
            this.buttonRun.TabIndex = 2;
            this.buttonRun.Text = "Run";
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            this.buttonRun.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.richTextIntro.BackColor = Color.FromArgb(208, 244, 255);
            this.richTextIntro.Font = new System.Drawing.Font("Tahoma", 9.75F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.richTextIntro.Location = new System.Drawing.Point(-1, 0);
            this.richTextIntro.Name = "richTextIntro";
            this.richTextIntro.ReadOnly = true;
            this.richTextIntro.Size = new System.Drawing.Size(565, 448);
            this.richTextIntro.TabIndex = 4;
            this.richTextIntro.Text = "";
            this.richTextIntro.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.labelQSize.Location = new System.Drawing.Point(572, 40);
            this.labelQSize.Name = "labelQSize";
            this.labelQSize.Size = new System.Drawing.Size(112, 13);
            this.labelQSize.TabIndex = 5;
            this.labelQSize.Text = "Prime # Table Length";
            this.labelRSize.Location = new System.Drawing.Point(573, 96);
            this.labelRSize.Name = "labelRSize";
            this.labelRSize.Size = new System.Drawing.Size(112, 13);
            this.labelRSize.TabIndex = 6;
            this.labelRSize.Text = "Size of Results Table";
            this.labelJLim.Location = new System.Drawing.Point(573, 152);
            this.labelJLim.Name = "labelJLim";
            this.labelJLim.Size = new System.Drawing.Size(120, 13);
            this.labelJLim.TabIndex = 7;
            this.labelJLim.Text = "Primes Gen. Per Cycle";
            this.textBoxQSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxQSize.Location = new System.Drawing.Point(583, 56);
            this.textBoxQSize.Name = "textBoxQSize";
            this.textBoxQSize.Size = new System.Drawing.Size(80, 20);
            this.textBoxQSize.TabIndex = 8;
            this.textBoxQSize.Text = "10000";
            this.textBoxQSize.TextChanged += new System.EventHandler(this.textBoxQSize_TextChanged);
            this.textBoxQSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.textBoxRSize.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.textBoxRSize.Location = new System.Drawing.Point(583, 112);
            this.textBoxRSize.Name = "textBoxRSize";
            this.textBoxRSize.Size = new System.Drawing.Size(80, 20);
            this.textBoxRSize.TabIndex = 9;
            this.textBoxRSize.Text = "500";
            this.textBoxRSize.TextChanged += new System.EventHandler(this.textBoxRSize_TextChanged);
            this.textBoxRSize.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.textBoxJLim.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.textBoxJLim.Location = new System.Drawing.Point(583, 168);
            this.textBoxJLim.Name = "textBoxJLim";
            this.textBoxJLim.Size = new System.Drawing.Size(80, 20);
            this.textBoxJLim.TabIndex = 10;
            this.textBoxJLim.Text = "105000";
            this.textBoxJLim.TextChanged += new System.EventHandler(this.textBoxJLim_TextChanged);
            this.textBoxJLim.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.labelCyc.Location = new System.Drawing.Point(574, 208);
            this.labelCyc.Name = "labelCyc";
            this.labelCyc.Size = new System.Drawing.Size(100, 13);
            this.labelCyc.TabIndex = 11;
            this.labelCyc.Text = "Cycles Per Status";
            this.textBoxCyc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.textBoxCyc.Location = new System.Drawing.Point(581, 224);
            this.textBoxCyc.Name = "textBoxCyc";
            this.textBoxCyc.Size = new System.Drawing.Size(80, 20);
            this.textBoxCyc.TabIndex = 12;
            this.textBoxCyc.Text = "1";
            this.textBoxCyc.TextChanged += new System.EventHandler(this.textBoxCyc_TextChanged);
            this.textBoxCyc.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.buttonDefault.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonDefault.Location = new System.Drawing.Point(573, 336);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(104, 24);
            this.buttonDefault.TabIndex = 13;
            this.buttonDefault.Text = "Default Settings";
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            this.buttonDefault.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.textBoxPri.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold))));
            this.textBoxPri.Location = new System.Drawing.Point(582, 285);
            this.textBoxPri.Name = "textBoxPri";
            this.textBoxPri.Size = new System.Drawing.Size(80, 20);
            this.textBoxPri.TabIndex = 14;
            this.textBoxPri.Text = "-1";
            this.textBoxPri.TextChanged += new System.EventHandler(this.textBoxPri_TextChanged);
            this.textBoxPri.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.labelPri.Location = new System.Drawing.Point(576, 266);
            this.labelPri.Name = "labelPri";
            this.labelPri.Size = new System.Drawing.Size(96, 16);
            this.labelPri.TabIndex = 15;
            this.labelPri.Text = "Execution Priority";
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(692, 446);
            this.Controls.Add(this.labelPri);
            this.Controls.Add(this.textBoxPri);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.textBoxCyc);
            this.Controls.Add(this.labelCyc);
            this.Controls.Add(this.textBoxJLim);
            this.Controls.Add(this.textBoxRSize);
            this.Controls.Add(this.textBoxQSize);
            this.Controls.Add(this.labelJLim);
            this.Controls.Add(this.labelRSize);
            this.Controls.Add(this.labelQSize);
            this.Controls.Add(this.richTextIntro);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.buttonExit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "StartupForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "<App.Title> - Startup";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.StartupForm_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.StartupForm_KeyDown);
            this.Load += new System.EventHandler(this.StartupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Windows Forms needs its UI thread in a single-threaded apartment.
        /// </summary>
        [System.STAThread]
        private static void Main()
        {
            // Application.Run returns once this main form is closed or disposed, which ends the
            // program.
            Application.Run(new StartupForm());
        }
        private void Pr(string st)
        {
            // Rebuilds the whole box text on each call, adding a three-space indent and a newline.
            richTextIntro.Text = richTextIntro.Text + "   " + st + "\n";
        }
        //Form control subroutines
        private void textBoxQSize_TextChanged(object sender, System.EventArgs e)
        {
            string st = textBoxQSize.Text;
            string stNew;
            int qSize;
            int len;
            //Take care of spaces before or after digits
            stNew = st.TrimStart(' ');
            textBoxQSize.Text = stNew;
            if (Global.IsInt32(stNew))
            {
                qSize = System.Convert.ToInt32(stNew);
                // Any integer of 1 or more is valid; text that fails Global.IsInt32 clears the
                // flag.
                bqSize = (qSize >= 1);
            }
            else
            {
                bqSize = false;
            }
            len = stNew.Length;
            // A trailing space is trimmed after the check, and the caret moves to the end so
            // typing continues after the digits.
            if ((len > 0) && (stNew.Substring(len - 1, 1) == " "))
            {
                stNew = stNew.TrimEnd(' ');
                textBoxQSize.Text = stNew;
                textBoxQSize.SelectionStart = stNew.Length;
            }
            // Recomputes fonts and the Run button from all five flags, not only this one.
            SetFonts();
        }
        private void textBoxRSize_TextChanged(object sender, System.EventArgs e)
        {
            string st = textBoxRSize.Text;
            string stNew;
            int rSize;
            int len;
            //Take care of spaces before or after digits
            stNew = st.TrimStart(' ');
            textBoxRSize.Text = stNew;
            if (Global.IsInt32(stNew))
            {
                rSize = System.Convert.ToInt32(stNew);
                brSize = (rSize >= 1);
            }
            else
            {
                brSize = false;
            }
            len = stNew.Length;
            if ((len > 0) && (stNew.Substring(len - 1, 1) == " "))
            {
                stNew = stNew.TrimEnd(' ');
                textBoxRSize.Text = stNew;
                textBoxRSize.SelectionStart = stNew.Length;
            }
            SetFonts();
        }
        private void textBoxJLim_TextChanged(object sender, System.EventArgs e)
        {
            string st = textBoxJLim.Text;
            string stNew;
            int jLim;
            int len;
            //Take care of spaces before or after digits
            stNew = st.TrimStart(' ');
            textBoxJLim.Text = stNew;
            if (Global.IsInt32(stNew))
            {
                jLim = System.Convert.ToInt32(stNew);
                // At least 2 is required here, unlike the two size boxes.
                bjLim = (jLim >= 2);
            }
            else
            {
                bjLim = false;
            }
            len = stNew.Length;
            if ((len > 0) && (stNew.Substring(len - 1, 1) == " "))
            {
                stNew = stNew.TrimEnd(' ');
                textBoxJLim.Text = stNew;
                textBoxJLim.SelectionStart = stNew.Length;
            }
            SetFonts();
        }
        private void textBoxCyc_TextChanged(object sender, System.EventArgs e)
        {
            string st = textBoxCyc.Text;
            string stNew;
            int cycles;
            int len;
            //Take care of spaces before or after digits
            stNew = st.TrimStart(' ');
            textBoxCyc.Text = stNew;
            if (Global.IsInt32(stNew))
            {
                cycles = System.Convert.ToInt32(stNew);
                // Only 1 to 1000 is accepted.
                bcyc = (1 <= cycles && cycles <= 1000);
            }
            else
            {
                bcyc = false;
            }
            len = stNew.Length;
            if ((len > 0) && (stNew.Substring(len - 1, 1) == " "))
            {
                stNew = stNew.TrimEnd(' ');
                textBoxCyc.Text = stNew;
                textBoxCyc.SelectionStart = stNew.Length;
            }
            SetFonts();
        }
        private void textBoxPri_TextChanged(object sender, System.EventArgs e)
        {
            string st = textBoxPri.Text;
            string stNew;
            int pri;
            int len;
            //Take care of spaces before or after digits
            stNew = st.TrimStart(' ');
            textBoxPri.Text = stNew;
            if (Global.IsInt32(stNew))
            {
                pri = System.Convert.ToInt32(stNew);
                // The priority must lie from -2 to 2; a valid value other than the current one is
                // applied right away, so it holds while editing and before Run.
                bpri = (-2 <= pri && pri <= 2);
                if (bpri && (pri != Global.pri)) Global.SetPriority(pri);
            }
            else
            {
                bpri = false;
            }
            len = stNew.Length;
            if ((len > 0) && (stNew.Substring(len - 1, 1) == " "))
            {
                stNew = stNew.TrimEnd(' ');
                textBoxPri.Text = stNew;
                textBoxPri.SelectionStart = stNew.Length;
            }
            SetFonts();
        }
        private void buttonDefault_Click(object sender, System.EventArgs e)
        {
            // Resetting first makes SetDefault write -1 into the priority box.
            if (Global.pri != -1) Global.SetPriority(-1);
            SetDefault();
        }
        private void SetDefault()
        {
            textBoxQSize.Text = "10000";
            textBoxRSize.Text = "500";
            textBoxJLim.Text = "105000";
            textBoxCyc.Text = "1";
            textBoxPri.Text = Global.pri.ToString();
            // All the defaults pass the handlers' checks, so every flag is set true and Run is
            // enabled here.
            buttonRun.Enabled = bpri = bcyc = bjLim = brSize = bqSize = true;
        }
        private void buttonRun_Click(object sender, System.EventArgs e)
        {
            // Run is enabled only while every box has passed Global.IsInt32 and its range check,
            // so these conversions receive checked integers.
            int qSize = System.Convert.ToInt32(textBoxQSize.Text);
            int rSize = System.Convert.ToInt32(textBoxRSize.Text);
            int jLim = System.Convert.ToInt32(textBoxJLim.Text);
            int cyc = System.Convert.ToInt32(textBoxCyc.Text);
            int pri = System.Convert.ToInt32(textBoxPri.Text);
            this.Hide();
            RunForm frm = new RunForm();
            frm.Show();
            flagAbort = false;
            // flagAbort is cleared just before, so a value left from an earlier run cannot end the
            // program; control returns here only when Run returns.
            frm.Run(qSize, rSize, jLim, cyc, pri, this);
            // Disposing the main form ends Application.Run.
            if (flagAbort) Dispose(true);
            // Refreshes the box from Global.pri so it shows the priority in effect when Run
            // returns.
            textBoxPri.Text = Global.pri.ToString();
        }
        private void SetFonts()
        {
            // Bold marks a valid entry and regular an invalid one; a new Font is created on every
            // call.
            if (bqSize) textBoxQSize.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Bold));
            else textBoxQSize.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Regular));
            if (brSize) textBoxRSize.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Bold));
            else textBoxRSize.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Regular));
            if (bjLim) textBoxJLim.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Bold));
            else textBoxJLim.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Regular));
            if (bcyc) textBoxCyc.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Bold));
            else textBoxCyc.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Regular));
            if (bpri) textBoxPri.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Bold));
            else textBoxPri.Font = new Font("Microsoft Sans Serif", 8.25F, (FontStyle.Regular));
            buttonRun.Enabled = bqSize && brSize && bjLim && bcyc && bpri;
        }
        private void buttonExit_Click(object sender, System.EventArgs e)
        {
            // Disposing the main form ends the program, as Escape and closing the window also do.
            Dispose(true);
        }
        private void StartupForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                Dispose(true);
            }
        }
        private void StartupForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Dispose(true);
        }
        private void StartupForm_Load(object sender, System.EventArgs e)
        {
        }
    }
}
