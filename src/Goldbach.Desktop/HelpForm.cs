/*
 * Shows usage help as read-only text that fills the window. The constructor only builds the window
 * and raises Global.helpUp, and the text appears only once Help is called. The Closed handler
 * lowers the count again, so helpUp tracks how many help windows are open. File names in the text
 * are built from Global.pName, so GetAssemblyAttributes must have run before Help.
 */
using System.Windows.Forms;

namespace MyNamespace
{
    /// <summary>
    /// Help window: the settings, buttons, menus and files of the program.
    /// </summary>
    public class HelpForm : Form
    {
        private RichTextBox richTextHelp;
        public HelpForm()
        {
            InitializeComponent();
            // Paired with the decrement in HelpForm_Closed, so the count rises by one per window
            // until that window closes.
            Global.helpUp++;
            Text = Global.title + " - Help";
        }
        private void InitializeComponent()
        {
            this.richTextHelp = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            this.richTextHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextHelp.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.richTextHelp.Name = "richTextHelp";
            this.richTextHelp.ReadOnly = true;
            this.ClientSize = new System.Drawing.Size(RunForm.helpWidth, RunForm.helpHeight);
            this.Controls.Add(this.richTextHelp);
            this.Name = "HelpForm";
            this.Closed += new System.EventHandler(this.HelpForm_Closed);
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Replaces the whole text with the lines below, so calling it again just rewrites the same
        /// content.
        /// </summary>
        public void Help()
        {
            // Prefixes each file name in the text; with a product name of "G", the results file
            // reads GRFile.txt and its backup GRfile.Bak.
            string p = Global.pName;
            richTextHelp.Lines = new string[] {
                Global.name1 + " - " + Global.version,
                "",
                "For each n = 4, 5, 6, ... the program counts the ways to write 2n as a sum of two",
                "primes p + q, and keeps a table of the largest n found so far for each count.",
                "",
                "STARTUP SETTINGS (a value shown in bold is valid; Run is enabled when all are):",
                "   Prime # Table Length: length of the prime table used by the sieve (>= 1).",
                "   Size of Results Table: number of entries of the results table (>= 1).",
                "   Primes Gen. Per Cycle: how many primes the sieve generates (>= 2); the run",
                "      ends with 'Numbers got too large!' when 2n passes the largest of them.",
                "   Cycles Per Status: how often the status lines are updated (1 to 1000).",
                "   Execution Priority: -2 Lowest, -1 BelowNormal, 0 Normal, 1 AboveNormal, 2 Highest.",
                "   Default Settings: 10000, 500, 105000, 1, -1.   Run: opens the run window.",
                "   Exit (or Esc): ends the program.",
                "",
                "RUN WINDOW BUTTONS AND FILE MENU:",
                "   Read SnapShot: resume the run from the n and table saved in " + p + "SnapS.txt.",
                "   Write Results: write the results table to " + p + "RFile.txt.",
                "   Write SnapShot: write the run's state to " + p + "SnapS.txt.",
                "   Write All (menu): write both files.",
                "   Test 'Too Large': act as if the numbers got too large.",
                "   Pause: pause the run until OK is pressed.",
                "   Quit, File > Exit or closing the window: back to the startup window.",
                "",
                "PRIORITY MENU: Highest, AboveNormal, Normal, BelowNormal, Lowest.",
                "HELP MENU: Help Form (or F1 in the output) shows this text; About shows the version.",
                "",
                "FILES (in the working folder; a previous file is kept as .Bak):",
                "   " + p + "RFile.txt, " + p + "Rfile.Bak: the results table, also written every hour.",
                "   " + p + "SnapS.txt, " + p + "SnapS.Bak: the snapshot, also written every hour.",
                "   " + p + "RFile.Too: the results table when the numbers got too large."
            };
        }
        private void HelpForm_Closed(object sender, System.EventArgs e)
        {
            Global.helpUp--;
        }
    }
}
