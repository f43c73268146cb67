/*
 * Tests the startup window alone: its intro text and title, three ways to end the program under a
 * real message loop, and the checks on its five settings boxes. The assembly attribute turns off
 * parallel runs in xunit. Tests here and in RunFormTests share Global's static fields, and
 * RunFormTests also changes the current directory, so they must run one at a time. Press is also
 * used by RunFormTests to send F1.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MyNamespace
{
    public class StartupFormTests
    {
        [Fact]
        public void StartShowsTheIntroAndTheTitle()
        {
            using (StartupForm start = new StartupForm())
            {
                string intro = start.Controls["richTextIntro"].Text;
                foreach (string st in new string[] { "Goldbach's Conjecture", "Ways to write 2n as a sum of two primes",
                    "Version 3.1m", "The Goldbach program's authors", "www.programs.example", "downloaded from http://www.programs.example/Goldbach/ ." })
                {
                    Assert.Contains(st, intro);
                }
                Assert.Equal("Goldbach - Goldbach's Conjecture - Startup", start.Text);
            }
        }

        [Fact]
        public void ExitEscOrClosingEndsTheProgram()
        {
            // Each way gets its own new form and message loop, so one closing does not affect the
            // next.
            Ends(start => ((Button)start.Controls["buttonExit"]).PerformClick());
            Ends(start => Press(start.Controls["textBoxCyc"], Keys.Escape));
            Ends(start => start.Close());
        }

        // Runs the startup window as Main does, until this step ends the program
        private static void Ends(System.Action<StartupForm> step)
        {
            StartupForm start = new StartupForm();
            using (Timer timer = new Timer())
            {
                // The timer stops on its first tick, so the step runs once, and only after
                // Application.Run has started the loop. Run returns when the form closes, and
                // IsDisposed then shows it was closed and not just hidden.
                timer.Tick += (s, e) => { timer.Stop(); step(start); };
                timer.Start();
                Application.Run(start);
            }
            Assert.True(start.IsDisposed);
        }

        // A key pressed in this control
        internal static bool Press(Control c, Keys key)
        {
            // OnKeyDown is protected, so it is called through reflection. This reaches the
            // control's KeyDown handlers directly, and returning true lets Press be a RunFormTests
            // step.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance).Invoke(c, new object[] { new KeyEventArgs(key) });
            return true;
        }

        [Fact]
        public void SettingsEnableRunOnlyWhenAllAreValid()
        {
            using (StartupForm start = new StartupForm())
            {
                start.Show();
                Control run = start.Controls["buttonRun"];
                // A value out of range, empty or not a number: regular font, Run disabled
                string[,] bad = { { "textBoxQSize", "0" }, { "textBoxRSize", "0" }, { "textBoxJLim", "1" },
                    { "textBoxCyc", "0" }, { "textBoxCyc", "1001" }, { "textBoxPri", "-3" }, { "textBoxPri", "3" },
                    { "textBoxQSize", "" }, { "textBoxRSize", "12x" } };
                // Each case starts from valid settings and puts the good text back after. This
                // checks that one bad box alone is enough to disable Run and that fixing it turns
                // Run and bold on again.
                for (int i = 0; i < bad.GetLength(0); i++)
                {
                    Control box = start.Controls[bad[i, 0]];
                    string good = box.Text;
                    box.Text = bad[i, 1];
                    Assert.False(run.Enabled, bad[i, 0] + " = " + bad[i, 1]);
                    Assert.False(box.Font.Bold, bad[i, 0] + " = " + bad[i, 1]);
                    box.Text = good;
                    Assert.True(run.Enabled);
                    Assert.True(box.Font.Bold);
                }
                // Spaces around the digits are dropped; the priority field sets the priority
                start.Controls["textBoxJLim"].Text = " 300 ";
                Assert.Equal("300", start.Controls["textBoxJLim"].Text);
                start.Controls["textBoxPri"].Text = "1";
                Assert.Equal(1, Global.pri);
                // The emptied box shows that Default fills every field again and turns Run back
                // on.
                start.Controls["textBoxQSize"].Text = "";
                ((Button)start.Controls["buttonDefault"]).PerformClick();
                Assert.Equal("10000 500 105000 1 -1", start.Controls["textBoxQSize"].Text + " " +
                    start.Controls["textBoxRSize"].Text + " " + start.Controls["textBoxJLim"].Text + " " +
                    start.Controls["textBoxCyc"].Text + " " + start.Controls["textBoxPri"].Text);
                Assert.Equal(-1, Global.pri);
                Assert.True(run.Enabled);
            }
        }
    }
}
