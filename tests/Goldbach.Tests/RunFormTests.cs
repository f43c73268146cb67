/*
 * Drives whole runs of the run window, each test in its own temporary folder. The constructor
 * makes that folder current and shows the startup window; Dispose goes back and deletes the folder
 * with the files the run wrote. Run types the primes per cycle, clicks Run and hands a list of
 * steps to a 50 ms timer. Click, Answer and Close act as the user does. MaxPrime and Row read the
 * status line and the results file, so steps can wait on progress and asserts can check the table.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MyNamespace
{
    // The run window's jobs, started from the startup window's Run button in a temporary folder.
    // Run returns only when the run is quit, so a timer does the user's steps meanwhile.
    public class RunFormTests : System.IDisposable
    {
        /// <summary>
        /// Dispose sets the current directory back to this before deleting the temporary folder.
        /// </summary>
        private readonly string home = Directory.GetCurrentDirectory();
        /// <summary>
        /// A random name gives each test new files, so the results files, snapshots and .Bak copies
        /// of one test are never seen by the next.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly StartupForm start;
        /// <summary>
        /// A MaxPrime reading taken in one step, so a later step can wait until the run has gone
        /// past it.
        /// </summary>
        private double mark;

        public RunFormTests()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
            start = new StartupForm();
            start.Show();
        }

        public void Dispose()
        {
            start.Dispose();
            Directory.SetCurrentDirectory(home);
            Directory.Delete(folder, true);
        }

        // Clicks Run with this many primes per cycle; each tick tries the next step until it is done
        private void Run(string jLim, params System.Func<bool>[] steps)
        {
            // k is the index of the step to try next; the tick handler captures it and advances
            // it.
            int k = 0;
            start.Controls["textBoxJLim"].Text = jLim;
            using (Timer timer = new Timer())
            {
                timer.Interval = 50;
                // A step returning false is tried again on the next tick, so waiting steps such as
                // File.Exists poll every 50 ms until they hold.
                timer.Tick += (s, e) => { if (k < steps.Length && steps[k]()) k++; };
                timer.Start();
                ((Button)start.Controls["buttonRun"]).PerformClick();
            }
            // If the run ended before every step returned true, k falls short and the test fails
            // here.
            Assert.Equal(steps.Length, k);
        }

        // Clicks a button or menu item of the run window as the user does, after this tick
        private static bool Click(string text)
        {
            RunForm run = Global.objRunForm;
            foreach (Control c in run.Controls)
            {
                // BeginInvoke posts the click to run after the tick handler returns, so a click
                // that opens a message box or ends the run does not block inside the tick. Click
                // returns true once posted, so its step passes at once.
                if (c.Text == text) run.BeginInvoke(new MethodInvoker(((Button)c).PerformClick));
            }
            MenuItem item = Item(run.Menu, text);
            if (item != null) run.BeginInvoke(new MethodInvoker(item.PerformClick));
            return true;
        }

        private static MenuItem Item(Menu menu, string text)
        {
            foreach (MenuItem m in menu.MenuItems)
            {
                // Depth first: a menu item matches by its own text, or else by a search of its
                // subitems; the first match in menu order is returned. Texts are given with their
                // "&", as in "Write &All".
                MenuItem found = m.Text == text ? m : Item(m, text);
                if (found != null) return found;
            }
            return null;
        }

        // Presses a button of the open window (a message box too) of this title, once it is there
        private static bool Answer(string title, string button)
        {
            // Looks through every open form with this title, message boxes too; it returns false
            // while none has the button, so the step waits for the window.
            Button b = null;
            foreach (Form f in Application.OpenForms)
            {
                if (f.Text != title) continue;
                foreach (Control c in f.Controls) if (c.Text == button) b = (Button)c;
            }
            if (b != null) b.PerformClick();
            return b != null;
        }

        private static bool Close()
        {
            Global.objRunForm.BeginInvoke(new MethodInvoker(Global.objRunForm.Close));
            return true;
        }

        // The status line's "Max prime tested"
        private static double MaxPrime()
        {
            string st = Global.objRunForm.Controls["labelStatus"].Text;
            // Takes the last word of the status line and strips "," and ".": for example "1,234"
            // gives 1234. A line with no space is taken whole, and one whose last word does not
            // start with a digit gives 0.
            st = st.Substring(st.LastIndexOf(' ') + 1).Replace(",", "").Replace(".", "");
            return st.Length > 0 && char.IsDigit(st[0]) ? System.Convert.ToDouble(st) : 0;
        }

        // The results table's row n: n k p_i p_j 2k time ways
        private static string Row(string file, string n)
        {
            foreach (string line in File.ReadAllLines(file))
            {
                string row = Global.DeleteExtraDelimiters(line);
                // The space after n keeps n = "2" from matching row "20 ...". Seven fields leave
                // out the header and other lines that start with the same digits.
                if (row.StartsWith(n + " ") && row.Split(' ').Length == 7) return row;
            }
            return null;
        }

        [Fact]
        public void RunCountsTheWays()
        {
            // Waits for primes up to 300, writes the results, waits for the file, then quits and
            // confirms with Yes.
            Run("2000",
                () => MaxPrime() >= 300,
                () => Click("Write Results"),
                () => File.Exists("GoldbachRFile.txt"),
                () => Click("Quit"),
                () => Answer(Global.title, "Yes"));
            // 2k = 12 has 1 way (5 + 7), 68 has 2, 128 has 3; they are the largest such 2k
            Assert.Matches("^2 6 5 7 12 .* 1$", Row("GoldbachRFile.txt", "2"));
            Assert.Matches("^3 34 [0-9]+ [0-9]+ 68 .* 2$", Row("GoldbachRFile.txt", "3"));
            Assert.Matches("^4 64 [0-9]+ [0-9]+ 128 .* 3$", Row("GoldbachRFile.txt", "4"));
        }

        // The ways to write 2n as d + q, with primes 3 <= d <= n <= q, counted as NoOfWays does
        private static double Ways(double n)
        {
            // Trial division by every i up to the square root; x >= 3 leaves out 2, as the rule 3
            // <= d needs.
            System.Func<double, bool> prime = x => { for (double i = 2; i * i <= x; i++) if (x % i == 0) return false; return x >= 3; };
            double ways = 0;
            // q runs from n to 2n - 3, so d = 2n - q runs down from n to 3 and each pair counts
            // once. For n = 6, q = 7 gives d = 5 and no other q works, so 1 way: the 12 of row 2.
            for (double q = n; q <= n + n - 3; q++) if (prime(q) && prime(n + n - q)) ways++;
            return ways;
        }

        [Fact]
        public void WritesKeepThePreviousFiles()
        {
            // past n = 271 the writes come while the ways of an n are being counted
            Run("2000",
                () => MaxPrime() > 1200,
                () => Click("Write Results"),
                () => File.Exists("GoldbachRFile.txt"),
                () => Click("Write &All"),
                () => File.Exists("GoldbachSnapS.txt"),
                () => Click("Write SnapShot"),
                () => File.Exists("GoldbachSnapS.Bak"),
                () => Click("Quit"),
                () => Answer(Global.title, "Yes"));
            Assert.Contains("SEQUENCE: A135733", File.ReadAllText("GoldbachRfile.Bak"));
            Assert.Contains("End of table!", File.ReadAllText("GoldbachRFile.txt"));
            Assert.Contains("Goldbach SnapShot: pi; p1; n; startI; prCnt; mC", File.ReadAllText("GoldbachSnapS.Bak"));
            Assert.Contains("End of File GoldbachSnapS.txt  (qSize = 10000, rSize = 500)", File.ReadAllText("GoldbachSnapS.txt"));
            Assert.Contains("End of table!", File.ReadAllText("GoldbachRfile.Bak"));
            // only counted numbers, each with its ways, so that a read goes on from the n after them
            string[] snapShot = File.ReadAllLines("GoldbachSnapS.txt");
            int ai = System.Convert.ToInt32(snapShot[8].Substring(3));
            for (int i = 4; i <= ai; i++)
            {
                string[] entry = snapShot[8 + i].Split(' ');
                Assert.Equal(Ways(System.Convert.ToDouble(entry[1])), System.Convert.ToDouble(entry[6]));
            }
        }

        [Fact]
        public void ReadSnapShotResumesFromItsNAndTable()
        {
            // n = 300, below the n of the run that reads it, and a table whose a(3) no run gives
            string[] snapShot = { "Goldbach SnapShot: pi; p1; n; startI; prCnt; mC", " 109 599 300 4 0 2000",
                "Elapsed Time (sec):", " 5000", "ai 3", "1 1 0 0 2 \"0:00:00\" 0", "2 6 5 7 12 \"0:00:00\" 1",
                "3 40 7 73 80 \"0:00:01\" 2", "End of File" };
            // The first Read SnapShot comes before the file exists, and it must print an
            // exception. After the file is written, the second read must bring max prime below
            // 2500, and then the run must go on past 2100 before the write.
            Run("2000",
                () => MaxPrime() > 2500,
                () => Click("Read SnapShot"),
                () => Global.runTextOut.Text.Contains("Exception: "),
                () => { File.WriteAllLines("GoldbachSnapS.txt", snapShot); return Click("Read SnapShot"); },
                () => MaxPrime() < 2500,
                () => MaxPrime() > 2100,
                () => Click("Write Results"),
                () => File.Exists("GoldbachRFile.txt"),
                () => Click("Quit"),
                () => Answer(Global.title, "Yes"));
            // The counts go on right from n = 301: a(20) = 724 has 19 ways, no n past 300 has less than 10
            Assert.Equal("1 1 0 0 2 0:00:00 0", Row("GoldbachRFile.txt", "1"));
            Assert.Equal("3 40 7 73 80 0:00:01 2", Row("GoldbachRFile.txt", "3"));
            Assert.Matches("^20 724 .* 19$", Row("GoldbachRFile.txt", "20"));
            // The snapshot's elapsed time of 5000 s is 1:23:20, so the written time starting with
            // 1:23: shows the read kept it.
            Assert.Matches("Max prime tested = +[0-9]+  # +[0-9]+ +1:23:", File.ReadAllText("GoldbachRFile.txt"));
        }

        [Theory]
        [InlineData("300", null)]
        [InlineData("2000", "Test 'Too Large'")]
        public void TooLargeWritesTheTableThenWaitsToBeClosed(string jLim, string test)
        {
            // Read inside a step, because the run window is closed when Run returns.
            bool waits = false;
            // With jLim 300 the numbers get too large without help, and the first step passes at
            // once. With 2000 the test menu item forces it, and only then does the file carry the
            // test line.
            Run(jLim,
                () => test == null || Click(test),
                () => Answer(Global.title + " - Exception", "OK"),
                () => { waits = !Global.objRunForm.Controls["buttonQuit"].Enabled; return true; },
                () => Close(),
                () => Answer(Global.title, "Yes"));
            string too = File.ReadAllText("GoldbachRFile.Too");
            Assert.Contains(">>>>>>>>>>>> Numbers got too large! <<<<<<<<<<<<", too);
            Assert.Equal(test != null, too.Contains("Not really, This Is Only A Test!"));
            Assert.Contains("Goldbach SnapShot:", File.ReadAllText("GoldbachSnapS.txt"));
            Assert.True(waits);
            Assert.True(start.Visible);
        }

        [Fact]
        public void PauseWaitsForOK()
        {
            // After Pause, mark is taken before OK is pressed. The next step then needs the run to
            // go past mark and the button to read "Pause" again.
            Run("2000",
                () => MaxPrime() > 0,
                () => Click("Pause"),
                () => { mark = MaxPrime(); return Answer(Global.title, "OK"); },
                () => MaxPrime() > mark && Global.objRunForm.Controls["buttonPause"].Text == "Pause",
                () => Click("Quit"),
                () => Answer(Global.title, "Yes"));
        }

        [Fact]
        public void QuitAsksFirst()
        {
            // Quit answered No must leave the run going past mark; Exit answered Yes ends it.
            Run("2000",
                () => Click("Quit"),
                () => { mark = MaxPrime(); return Answer(Global.title, "No"); },
                () => MaxPrime() > mark,
                () => Click("E&xit"),
                () => Answer(Global.title, "Yes"));
            Assert.True(start.Visible);
            Assert.True(Global.objRunForm.IsDisposed);
            Assert.False(Global.runFormUp);
        }

        [Fact]
        public void PriorityMenuSetsAndChecksThePriority()
        {
            bool checkedHighest = false;
            Run("2000",
                () => Click("Highest"),
                () => { checkedHighest = Item(Global.objRunForm.Menu, "Highest").Checked; return true; },
                () => Click("Quit"),
                () => Answer(Global.title, "Yes"));
            Assert.True(checkedHighest);
            Assert.Equal(2, Global.pri);
            Assert.Equal("2", start.Controls["textBoxPri"].Text);
        }

        [Fact]
        public void HelpAndAboutOpenTheirWindows()
        {
            string about = null;
            // The menu item and then F1 in the output box each open a help window, with helpUp
            // going to 1 and then 2. Two more clicks and the About box follow.
            Run("2000",
                () => Click("&Help Form        F1"),
                () => Global.helpUp == 1,
                () => StartupFormTests.Press(Global.objRunForm.Controls["richTextOut"], Keys.F1),
                () => Global.helpUp == 2,
                () => Click("&Help Form        F1") && Click("&Help Form        F1"),
                () => Click("&About..."),
                () => { foreach (Form f in Application.OpenForms) if (f is AboutForm) about = f.Controls["labelAbout"].Text; return about != null; },
                () => Answer("About " + Global.title, "OK"),
                () => Click("Quit"),
                () => Answer(Global.title, "Yes"));
            Assert.Contains("Version 3.1m", about);
            Assert.Contains("http://www.programs.example/Goldbach/", about);
            System.Collections.Generic.List<Form> help = new System.Collections.Generic.List<Form>();
            // Help windows stay open after the run window is closed, so they are still in
            // OpenForms here.
            foreach (Form f in Application.OpenForms) if (f is HelpForm) help.Add(f);
            Assert.Equal(3, help.Count);
            Assert.Contains("GoldbachSnapS.txt", help[0].Controls["richTextHelp"].Text);
            foreach (Form f in help) f.Close();
            // Closing every help window brings helpUp back to 0.
            Assert.Equal(0, Global.helpUp);
        }
    }
}
