/*
 * Runs the Goldbach search window: Run steps n = 4, 5, 6, … without end, asks NoOfWays how many
 * prime pairs sum to 2n, and keeps a ways-sorted results table in the parallel arrays nS, q1, q2,
 * ti and mi. Buttons and menu items only set flags. The loop calls DoEvents every 100 numbers, and
 * NoOfWays calls it every 100 primes; DoEvents pumps Windows messages and then acts on those flags
 * to read or write snapshot and results files, pause, or quit. A snapshot holds the loop state and
 * the table so a later run can resume from it. An IndexOutOfRangeException from the arrays ends
 * the run through the "too large" path, which saves both files and then waits for quit.
 */
using System;
using System.Drawing;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace MyNamespace
{
	/// <summary>
	/// Hosts one search run at a time; Run uses Global.runFormUp to turn away a second instance.
	/// </summary>
	public class RunForm : System.Windows.Forms.Form
	{
		// define constants:
		public static int helpHeight = 520;
		public static int helpWidth = 702;
		// define variables:
		StartupForm objStartupForm;
		/// <summary>
		/// The click handlers raise these flags and DoEvents acts on them. DoEvents sets
		/// SnapShotRead after loading a snapshot, telling Run and NoOfWays that n and the table
		/// were replaced, so the count in progress must be discarded.
		/// </summary>
		bool flagReadSnapShot,
			SnapShotRead, 
			flagWriteSnapShot, flagWriteResults,
			flagTooLarge, flagPause, flagQuit;
		/// <summary>
		/// qSize is the requested prime table size and is only reported. cyc is how many DoEvents
		/// passes go by between status label refreshes.
		/// </summary>
		int qSize, cyc;
		string sTime;
		int ai,
			mC;			// candidate number limit
		/// <summary>
		/// The last number whose count was stored; a loaded snapshot restores it and Run resumes at
		/// n + 1.
		/// </summary>
		double n;
		int nPS;		// nr index where primes too large
		double pi;		// prime index for max prime
		double p1;		// current maximum prime
		int prCnt,		// counter for printing
			nr;		// number of primes found 
		/// <summary>
		/// All names are built from Global.pName. Each .Bak file keeps the previous copy, and
		/// RFile.Too takes the results written when numbers got too large.
		/// </summary>
		string rFile, rFBak, rFToo;
		int rSize;
		string sSFile, sSFBak;
		/// <summary>
		/// startI seeds the loop counter, timeP holds the previous clock reading for wrap
		/// detection, and timeS is timeD at the last automatic save.
		/// </summary>
		int startI,
			time0, time1, timeD, timeP, timeS;	
			// in seconds after last boot-up:
			//   time0 = start time
			//   time1 = latest time
			//   timeD = (time1 - time0) display time
		double[] nS, q1, q2;
		string[] ti;
		double[] mi;
		/// <summary>
		/// When set, DoEvents writes one slot past the end of mi on purpose, so Run's too-large
		/// handler runs; WriteResults then adds a note saying it was only a test.
		/// </summary>
		bool flagOnlyATest;
		StreamReader readSSFile;
		StreamWriter writeSSFile;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem menuFile;
		private System.Windows.Forms.MenuItem menuReadSnapShot;
		private System.Windows.Forms.MenuItem menuWriteSnapShot;
		private System.Windows.Forms.MenuItem menuWriteResults;
		private System.Windows.Forms.MenuItem menuTestTooLarge;
		private System.Windows.Forms.MenuItem menuSeparator;
		private System.Windows.Forms.MenuItem menuPause;
		private System.Windows.Forms.MenuItem menuExit;
		private System.Windows.Forms.MenuItem menuAbout;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.Label labelStatus;
		private System.Windows.Forms.MainMenu mainMenuRun;
		private System.Windows.Forms.Timer timerRun;
		private System.Windows.Forms.Button buttonReadSnapShot;
		private System.Windows.Forms.Button buttonWriteResults;
		private System.Windows.Forms.Button buttonPause;
		private System.Windows.Forms.Button buttonWriteSnapShot;
		private System.Windows.Forms.Button buttonTestTooLarge;
		private System.Windows.Forms.Button buttonQuit;
		private System.Windows.Forms.MenuItem menuHelp;
		private System.Windows.Forms.MenuItem menuHelpForm;
		private System.Windows.Forms.MenuItem menuWriteAll;
		private System.Windows.Forms.MenuItem menuPriority;
		private System.Windows.Forms.MenuItem menuHighest;
		private System.Windows.Forms.MenuItem menuAboveNormal;
		private System.Windows.Forms.MenuItem menuNormal;
		private System.Windows.Forms.MenuItem menuBelowNormal;
		private System.Windows.Forms.MenuItem menuLowest;
		private System.Windows.Forms.RichTextBox richTextOut;

		public RunForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Hands the output box and this form to Global so code outside this class can reach
			// them.
			Global.runTextOut = richTextOut;
			Global.runTextOut.Clear();
			Global.objRunForm = this;
		}
		protected override void Dispose( bool disposing )
		{
			// Clean up any resources being used.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunForm));
			this.mainMenuRun = new System.Windows.Forms.MainMenu(this.components);
			this.menuFile = new System.Windows.Forms.MenuItem();
			this.menuReadSnapShot = new System.Windows.Forms.MenuItem();
			this.menuWriteAll = new System.Windows.Forms.MenuItem();
			this.menuWriteSnapShot = new System.Windows.Forms.MenuItem();
			this.menuWriteResults = new System.Windows.Forms.MenuItem();
			this.menuTestTooLarge = new System.Windows.Forms.MenuItem();
			this.menuSeparator = new System.Windows.Forms.MenuItem();
			this.menuPause = new System.Windows.Forms.MenuItem();
			this.menuExit = new System.Windows.Forms.MenuItem();
			this.menuPriority = new System.Windows.Forms.MenuItem();
			this.menuHighest = new System.Windows.Forms.MenuItem();
			this.menuAboveNormal = new System.Windows.Forms.MenuItem();
			this.menuNormal = new System.Windows.Forms.MenuItem();
			this.menuBelowNormal = new System.Windows.Forms.MenuItem();
			this.menuLowest = new System.Windows.Forms.MenuItem();
			this.menuHelp = new System.Windows.Forms.MenuItem();
			this.menuHelpForm = new System.Windows.Forms.MenuItem();
			this.menuAbout = new System.Windows.Forms.MenuItem();
			this.richTextOut = new System.Windows.Forms.RichTextBox();
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelStatus = new System.Windows.Forms.Label();
			this.timerRun = new System.Windows.Forms.Timer(this.components);
			this.buttonReadSnapShot = new System.Windows.Forms.Button();
			this.buttonWriteResults = new System.Windows.Forms.Button();
			this.buttonPause = new System.Windows.Forms.Button();
			this.buttonWriteSnapShot = new System.Windows.Forms.Button();
			this.buttonTestTooLarge = new System.Windows.Forms.Button();
			this.buttonQuit = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// mainMenuRun
			// 
			this.mainMenuRun.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuFile,
																						this.menuPriority,
																						this.menuHelp});
			// 
			// menuFile
			// 
			this.menuFile.Index = 0;
			this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					this.menuReadSnapShot,
																					this.menuWriteAll,
																					this.menuWriteSnapShot,
																					this.menuWriteResults,
																					this.menuTestTooLarge,
																					this.menuSeparator,
																					this.menuPause,
																					this.menuExit});
			this.menuFile.Text = "&File";
			// 
			// menuReadSnapShot
			// 
			this.menuReadSnapShot.Index = 0;
			this.menuReadSnapShot.Text = "&Read SnapShot";
			this.menuReadSnapShot.Click += new System.EventHandler(this.menuReadSnapShot_Click);
			// 
			// menuWriteAll
			// 
			this.menuWriteAll.Index = 1;
			this.menuWriteAll.Text = "Write &All";
			this.menuWriteAll.Click += new System.EventHandler(this.menuWriteAll_Click);
			// 
			// menuWriteSnapShot
			// 
			this.menuWriteSnapShot.Index = 2;
			this.menuWriteSnapShot.Text = "&Write SnapShot";
			this.menuWriteSnapShot.Click += new System.EventHandler(this.menuWriteSnapShot_Click);
			// 
			// menuWriteResults
			// 
			this.menuWriteResults.Index = 3;
			this.menuWriteResults.Text = "Write R&esults";
			this.menuWriteResults.Click += new System.EventHandler(this.menuWriteResults_Click);
			// 
			// menuTestTooLarge
			// 
			this.menuTestTooLarge.Index = 4;
			this.menuTestTooLarge.Text = "Test \'&Too Large\'";
			this.menuTestTooLarge.Click += new System.EventHandler(this.menuTestTooLarge_Click);
			// 
			// menuSeparator
			// 
			this.menuSeparator.Index = 5;
			this.menuSeparator.Text = "-";
			// 
			// menuPause
			// 
			this.menuPause.Index = 6;
			this.menuPause.Text = "&Pause";
			this.menuPause.Click += new System.EventHandler(this.menuPause_Click);
			// 
			// menuExit
			// 
			this.menuExit.Index = 7;
			this.menuExit.Text = "E&xit";
			this.menuExit.Click += new System.EventHandler(this.menuExit_Click);
			// 
			// menuPriority
			// 
			this.menuPriority.Index = 1;
			this.menuPriority.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuHighest,
																					  this.menuAboveNormal,
																					  this.menuNormal,
																					  this.menuBelowNormal,
																					  this.menuLowest});
			this.menuPriority.Text = "Priority";
			// 
			// menuHighest
			// 
			this.menuHighest.Index = 0;
			this.menuHighest.RadioCheck = true;
			this.menuHighest.Text = "Highest";
			this.menuHighest.Click += new System.EventHandler(this.menuHighest_Click);
			// 
			// menuAboveNormal
			// 
			this.menuAboveNormal.Index = 1;
			this.menuAboveNormal.RadioCheck = true;
			this.menuAboveNormal.Text = "AboveNormal";
			this.menuAboveNormal.Click += new System.EventHandler(this.menuAboveNormal_Click);
			// 
			// menuNormal
			// 
			this.menuNormal.Index = 2;
			this.menuNormal.RadioCheck = true;
			this.menuNormal.Text = "Normal";
			this.menuNormal.Click += new System.EventHandler(this.menuNormal_Click);
			// 
			// menuBelowNormal
			// 
			this.menuBelowNormal.Index = 3;
			this.menuBelowNormal.RadioCheck = true;
			this.menuBelowNormal.Text = "BelowNormal";
			this.menuBelowNormal.Click += new System.EventHandler(this.menuBelowNormal_Click);
			// 
			// menuLowest
			// 
			this.menuLowest.Index = 4;
			this.menuLowest.RadioCheck = true;
			this.menuLowest.Text = "Lowest";
			this.menuLowest.Click += new System.EventHandler(this.menuLowest_Click);
			// 
			// menuHelp
			// 
			this.menuHelp.Index = 2;
			this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.menuHelpForm,
																					 this.menuAbout});
			this.menuHelp.Text = "&Help F1";
			// 
			// menuHelpForm
			// 
			this.menuHelpForm.Index = 0;
			this.menuHelpForm.Text = "&Help Form        F1";
			this.menuHelpForm.Click += new System.EventHandler(this.menuHelpForm_Click);
			// 
			// menuAbout
			// 
			this.menuAbout.Index = 1;
			this.menuAbout.Text = "&About...";
			this.menuAbout.Click += new System.EventHandler(this.menuAbout_Click);
			// 
			// richTextOut
			// 
			this.richTextOut.BackColor = System.Drawing.SystemColors.Window;
			this.richTextOut.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.richTextOut.Location = new System.Drawing.Point(0, 120);
			this.richTextOut.Name = "richTextOut";
			this.richTextOut.ReadOnly = true;
			this.richTextOut.Size = new System.Drawing.Size(656, 296);
			this.richTextOut.TabIndex = 0;
			this.richTextOut.Text = "";
			this.richTextOut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.richTextOut_KeyDown);
			// 
			// labelTitle
			// 
			this.labelTitle.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelTitle.Location = new System.Drawing.Point(50, 8);
			this.labelTitle.Name = "labelTitle";
			this.labelTitle.Size = new System.Drawing.Size(594, 40);
			this.labelTitle.TabIndex = 1;
			this.labelTitle.Text = "Goldbach\'s Conjecture";
			// 
			// labelStatus
			// 
			this.labelStatus.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.labelStatus.Location = new System.Drawing.Point(12, 56);
			this.labelStatus.Name = "labelStatus";
			this.labelStatus.Size = new System.Drawing.Size(361, 56);
			this.labelStatus.TabIndex = 2;
			this.labelStatus.Text = "Status";
			// 
			// timerRun
			// 
			this.timerRun.Enabled = true;
			this.timerRun.Interval = 500;
			this.timerRun.Tick += new System.EventHandler(this.timerRun_Tick);
			// 
			// buttonReadSnapShot
			// 
			this.buttonReadSnapShot.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonReadSnapShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonReadSnapShot.Location = new System.Drawing.Point(370, 56);
			this.buttonReadSnapShot.Name = "buttonReadSnapShot";
			this.buttonReadSnapShot.Size = new System.Drawing.Size(104, 23);
			this.buttonReadSnapShot.TabIndex = 3;
			this.buttonReadSnapShot.Text = "Read SnapShot";
			this.buttonReadSnapShot.Click += new System.EventHandler(this.buttonReadSnapShot_Click);
			// 
			// buttonWriteResults
			// 
			this.buttonWriteResults.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonWriteResults.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonWriteResults.Location = new System.Drawing.Point(484, 56);
			this.buttonWriteResults.Name = "buttonWriteResults";
			this.buttonWriteResults.Size = new System.Drawing.Size(104, 23);
			this.buttonWriteResults.TabIndex = 4;
			this.buttonWriteResults.Text = "Write Results";
			this.buttonWriteResults.Click += new System.EventHandler(this.buttonWriteResults_Click);
			// 
			// buttonPause
			// 
			this.buttonPause.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonPause.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonPause.Location = new System.Drawing.Point(598, 56);
			this.buttonPause.Name = "buttonPause";
			this.buttonPause.Size = new System.Drawing.Size(48, 23);
			this.buttonPause.TabIndex = 5;
			this.buttonPause.Text = "Pause";
			this.buttonPause.Click += new System.EventHandler(this.buttonPause_Click);
			// 
			// buttonWriteSnapShot
			// 
			this.buttonWriteSnapShot.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonWriteSnapShot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonWriteSnapShot.Location = new System.Drawing.Point(370, 88);
			this.buttonWriteSnapShot.Name = "buttonWriteSnapShot";
			this.buttonWriteSnapShot.Size = new System.Drawing.Size(104, 23);
			this.buttonWriteSnapShot.TabIndex = 6;
			this.buttonWriteSnapShot.Text = "Write SnapShot";
			this.buttonWriteSnapShot.Click += new System.EventHandler(this.buttonWriteSnapShot_Click);
			// 
			// buttonTestTooLarge
			// 
			this.buttonTestTooLarge.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonTestTooLarge.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonTestTooLarge.Location = new System.Drawing.Point(484, 88);
			this.buttonTestTooLarge.Name = "buttonTestTooLarge";
			this.buttonTestTooLarge.Size = new System.Drawing.Size(104, 24);
			this.buttonTestTooLarge.TabIndex = 7;
			this.buttonTestTooLarge.Text = "Test \'Too Large\'";
			this.buttonTestTooLarge.Click += new System.EventHandler(this.buttonTestTooLarge_Click);
			// 
			// buttonQuit
			// 
			this.buttonQuit.Cursor = System.Windows.Forms.Cursors.Hand;
			this.buttonQuit.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.buttonQuit.Location = new System.Drawing.Point(598, 88);
			this.buttonQuit.Name = "buttonQuit";
			this.buttonQuit.Size = new System.Drawing.Size(48, 23);
			this.buttonQuit.TabIndex = 8;
			this.buttonQuit.Text = "Quit";
			this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
			// 
			// RunForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(656, 414);
			this.Controls.Add(this.buttonQuit);
			this.Controls.Add(this.buttonTestTooLarge);
			this.Controls.Add(this.buttonWriteSnapShot);
			this.Controls.Add(this.buttonPause);
			this.Controls.Add(this.buttonWriteResults);
			this.Controls.Add(this.buttonReadSnapShot);
			this.Controls.Add(this.labelStatus);
			this.Controls.Add(this.labelTitle);
			this.Controls.Add(this.richTextOut);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenuRun;
			this.Name = "RunForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Goldbach - Goldbach\'s Conjecture - Run";
			this.Resize += new System.EventHandler(this.RunForm_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RunForm_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Seeds the table and then loops with no exit except quit or an exception, so this call
		/// occupies the caller until the run ends. iRSize sizes the results arrays, iJLim and
		/// iQSize go to NPrimes, iCyc sets the status cadence and iPri sets the process priority.
		/// </summary>
		public void Run(int iQSize, int iRSize, int iJLim, int iCyc, int iPri,
			StartupForm callerForm)
		{
			int i, j;
			double nWays;
			int k;

			try
			{
				// A second Run while one is already up disposes this new form and returns.
				if(Global.runFormUp)
				{
					Dispose(true);
					return;
				}
				Global.runFormUp = true;
				// set Global run settings:
				Global.SetPriority(iPri);
				CheckPriority();
				cyc = iCyc;
				rSize = iRSize;
				// Adding one makes indices 1..rSize usable; mi[0] serves as a sentinel in
				// WriteResults.
				nS = new double[rSize + 1];
				q1 = new double[rSize + 1];
				q2 = new double[rSize + 1];
				ti = new string[rSize + 1];
				mi = new double[rSize + 1];

				// The parameterless construction runs before the sized one; the loop then reads
				// primes through NPrimes.iP.
				new NPrimes();		  // initialize primes data
				// initialize primes data looking for primes < first max J value:
				new NPrimes(iJLim, iQSize);
				mC = iJLim;
				qSize = iQSize;		  // requested size of primes array
				objStartupForm = callerForm;

				// initialize the starting state:
				this.Cursor = Cursors.Arrow;
				flagQuit = false;
				flagPause = false;
				flagWriteSnapShot = false;
				flagReadSnapShot = false;
				flagWriteResults = false;
				flagTooLarge = false;
				flagOnlyATest = false;
				labelTitle.Text = Global.name1 + "\n" + Global.name2;
				// set names of files:
				rFile = Global.pName + "RFile.txt";
				rFBak = Global.pName + "Rfile.Bak";
				rFToo = Global.pName + "RFile.Too";
				sSFile = Global.pName + "SnapS.txt";
				sSFBak = Global.pName + "SnapS.Bak";
				pi = 0;
				// initialize timer:
				time0 = System.Environment.TickCount / 1000;
				Global.PLn("The system was booted-up " + FormatTime(time0) + " ago.");
				timeP = time0;
				TimeIt();
				timeS = timeD;
				// initialize n, and p, q, k, m for each n.

				//  Note:
				//     ai   Is the index of the table
				//     mi   Is the number of ways to express n as a sum of
				//          two prime numbers (p and q).
				//     nS    (ex. 4) Are the values for n.
				//     q1(i)  (ex. 1) Is the smallest prime q for n.
				//     q2(i)  (ex. 3) Is the largest prime q for n.

				// initialize variables for n=1,2,3 because they cycle forever:
				mi[1] = 0;		 nS[1] = 1;
				// The loop starts at 4, so these three hand-made rows, with ways 0, 1 and 1, are
				// the table's initial content.
				q1[1] = 0;		 q2[1] = 0;
			  ti[1] = sTime;		// display time

				mi[2] = 1;		 nS[2] = 2;
				q1[2] = 2;		 q2[2] = 2;
			  ti[2] = sTime;

				mi[3] = 1;		 nS[3] = 3;
				q1[3] = 3;		 q2[3] = 3;
			  ti[3] = sTime;

				ai = 3;		  // index to nS[] for the current highest number found
				startI = 4;		 // starting value for the Run() loop
				// j remembers the highest table index reached; each new high is printed to the
				// output box.
				j = ai;		  // for tracking highest array entry

				// initialize and output to the screen:
				nPS = 2;
				PrintCurrent();
				nr = NPrimes.NPrime(mC, flagOnlyATest);			  // current max prime table nr
				// The condition is always true: leaving the loop takes a return or an exception.
				for(i = startI; true; i++)
				{
			// this is the key part of this whole program!!!
			// note: n is a double to cover larger than
			//   int32 max value
			// call NoOfWays() round p,q
						// n and ai move on to i once its ways are counted
						nS[ai + 1] = i;
						// The candidate row ai + 1 is filled before the code knows whether it is
						// kept. With ai equal to rSize, this is the line that throws
						// IndexOutOfRangeException.
						nWays = NoOfWays(i, out q1[ai + 1], out q2[ai + 1]);
						if(flagQuit) return;
						// A snapshot loaded during the count makes nWays meaningless. i is set to
						// the restored n, and the loop's i++ resumes at n + 1.
						if(SnapShotRead)
						{
							i = (int)n;
							SnapShotRead = false;
						}
						else
						{
							n = i;
							ai++;
							mi[ai] = nWays;
							TimeIt();
							ti[ai] = sTime;

							// sort array on mi[]
							for(k = ai - 1; k > 0; k--)
							{
								if(nWays > mi[k]) break;
							}
							k++;
							if(k < ai)
							{
								mi[k] = mi[ai];
								nS[k] = nS[ai];
								q1[k] = q1[ai];
								q2[k] = q2[ai];
								ti[k] = ti[ai];
								ai = k;
							}
							if(ai > j)
							{
								j = ai;
								Global.Prn(" " + j);
							}

					// do every 100:
							if(i % 100 == 0 || mC < 100)
							{
								DoEvents();
								if(flagQuit) return;
								i = (int)n;
								SnapShotRead = false;
							}
						}
			}
		}
			catch(System.IndexOutOfRangeException e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message,
				  Global.title + " - Exception", MessageBoxButtons.OK,
				  MessageBoxIcon.Asterisk);	
				flagTooLarge = true;
				WriteResults();
				WriteSnapShot();
				WaitToQuit();
			}
			catch (System.SystemException e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message,
				  Global.title + " - Exception", MessageBoxButtons.OK,
				  MessageBoxIcon.Asterisk);	
				WaitToQuit();
			}
		} // end Run()

		/// <summary>
		/// Pumps messages first, so click handlers can set flags, then services the flags in this
		/// order: read, write results, write snapshot, pause, quit.
		/// </summary>
		private void DoEvents()
		{
			System.Windows.Forms.Application.DoEvents();
			// read the SnapShot file if user has chosen "Read SnapShot"
			if(flagReadSnapShot)
			{
				ReadSnapShot();
				SnapShotRead = true;
			}
			// write the results if user has chosen "Write Results"
			if(flagWriteResults) WriteResults();
			// write the SnapShot file if user has chosen "Write SnapShot"
			if(flagWriteSnapShot) WriteSnapShot();
			// if user has chosen to quit, exit process
			if(flagPause) WaitForPause();
			if(flagQuit) WaitToQuit();
			else
			{
				// Index 1 + rSize is one past the end of mi, so this throws and triggers the
				// too-large path.
				if(flagOnlyATest) mi[1 + rSize] = 0;
				prCnt++;
				// The status label is refreshed once every cyc calls.
				if(prCnt >= cyc)
				{
					TimeIt();
					labelStatus.Text = "Prime no. table length = " + nr + " of " +
					 qSize + "\nCurrent results array index = " + ai + " of " + rSize +
					  "\nMax prime tested = " + p1.ToString("#,###");
					// Past 20000 characters the output box is emptied and the header printed
					// again.
					if(richTextOut.TextLength > 20000)
					{
						richTextOut.Text = "";
						PrintCurrent();
					}
		// do something every hour:
					if((timeD - timeS) > 3600)
					{
						WriteResults();
						WriteSnapShot();
						timeS = timeD;
					}
					prCnt = 0;
				}
			}
		} // end DoEvents()

		/// <summary>
		/// The first loop moves j to the first prime at or above n. The second walks q upward
		/// through the primes while d = 2n − q falls, trial-dividing d, until d goes negative. Here
		/// n is the parameter, not the field.
		/// </summary>
		private int NoOfWays(double n, out double pa, out double pb)
		{
			// counts the number of prime pairs that sum to twice the
			// given n, where n is a POSITIVE integer passed in
			//
			// upon return pa and pb will contain the two primes "a" and
			// "b" that satisfy: 2n=a+b and "a" is the SMALLEST value
			// (and hence "b" the largest) from the NPrimes.iP array

			int nWays = 0;
			// The previous call left nPS just below the previous n. Since n grows by one per call,
			// this scan is short.
			int j = nPS;
			double q = 0.0;
			pa = 0;
			pb = 0;

		  // loop over p

			while(true)
			{
		  	// get next prime q
				j += 1;
				q = NPrimes.iP[j];
				if(q >= n) break;
			}
			nPS = j - 1;

			while(true)
			{
				bool isPrime;
				double i;
				double d = n + n - q;
				long x;
				if(d < 0) break;
				isPrime = true;
				i = 1.0;
				// d values of 0, 1 and 2 are marked not prime. Setting i = d makes the first
				// divisor d + 2, whose quotient 0 ends the inner loop at once.
				if(d < 3)
				{
					isPrime = false;
					i = d;
				}
				// Tries odd divisors 3, 5, 7 and up, stopping once the quotient drops below the
				// divisor (i·i > d). For example, d = 13 tests 3 (quotient 4) and then 5 (quotient
				// 2), so it is prime; d = 25 reaches 5 with remainder 0, so it is composite.
				while(true)
				{
					i += 2.0;
					if(Math.DivRem((long)d, (long)i, out x) < i) break;
					if(x == 0)
					{
						isPrime = false;
						break;
					}
				}
				// Each hit overwrites pa and pb. Because q rises, the last hit leaves the smallest
				// d in pa and the largest q in pb.
				if(isPrime)
				{
				// add to count if prime:
					nWays += 1;
					pa = d;
					pb = q;
				}
				j++;
				q = NPrimes.iP[j];
				// p1 and pi follow the largest prime reached over the whole run; they are shown in
				// the status label and saved in both files.
				if(q > p1)
				{
					p1 = q;
					pi = j;
				}
				// do every 100:
				if(j % 100 == 0)
				{
					DoEvents();
					// The 0 returned here is not a real count; Run checks SnapShotRead and
					// flagQuit before using it.
					if(SnapShotRead || flagQuit) return 0;
				}

			}  // end while

			return(nWays);

		} // end NoOfWays()

		private void PrintCurrent()
		{
			Global.PLn("");
			Global.DisplayPriority();
			Global.Prn("Current array index:");
			// Makes the next DoEvents pass refresh the status label at once, whenever cyc is at
			// most 30001.
			prCnt = 30000;
		} // end PrintCurrent()

		/// <summary>
		/// Reads the layout that WriteSnapShot produces: header lines, a state line, the elapsed
		/// seconds, an "ai N" line, ai table rows and an end line.
		/// </summary>
		private void ReadSnapShot()
		{
			// read snapshot file to initialize variables and data
			readSSFile = null;
			int i, ix;
			string recSS;
			string[] strR;
			bool found;
			string strD;
			try
			{
				Global.runTextOut.Text = "";
				Global.PLn("The system was booted-up " + FormatTime(System.Environment.TickCount/1000)
					+ " ago.");
				TimeIt();
				Global.PLn("");
				Global.PLn("Reading SnapShot File: " + sSFile);
				readSSFile = new StreamReader(sSFile);
				found = false;
				// Skips header lines until one has "SnapShot:" as its second word.
				do
				{
					recSS = readSSFile.ReadLine();
					Global.PLn(recSS);
					recSS = Global.DeleteExtraDelimiters(recSS);
					strR = recSS.Split(' ');
					strD = "";
					if(strR.Length > 1)
						strD = strR[1];
					if(strD == "SnapShot:")
						found = true;
				}
				while(!found);
		// Note: we do not need the program name...
				recSS = readSSFile.ReadLine();
				recSS = Global.DeleteExtraDelimiters(recSS);
				strR = recSS.Split(' ');
				pi = Convert.ToDouble(strR[0]);
				p1 = Convert.ToDouble(strR[1]);
				n = Convert.ToDouble(strR[2]);
				nPS = 2;		// scan the primes again from the start for this n
				startI = Convert.ToInt32(strR[3]);
				prCnt = Convert.ToInt32(strR[4]);
				mC = Convert.ToInt32(strR[5]);
				Global.PLn(" " + pi + " " + p1 + " " + n + " " + startI + " " + prCnt
					+ " " + mC);
				// recSS contains = pi p1 n startI prCnt mC
				recSS = readSSFile.ReadLine();
				Global.PLn(recSS);

		// Note: we do not need the time or file-created info...
				recSS = readSSFile.ReadLine();
				recSS = Global.DeleteExtraDelimiters(recSS);
				strR = recSS.Split(' ');
				timeD = Convert.ToInt32(strR[0]);
				Global.PLn(" " + timeD);
				// time1 comes from the TimeIt call above. Rebasing time0 makes timeD continue from
				// the saved elapsed time.
				time0 = time1 - timeD;
				TimeIt();
				timeS = timeD;
				// initialize n, p and "ways" for each number:
				// note, these are stored in the array, so
				// we can sort with ease when SnapShot is read
				recSS = readSSFile.ReadLine();
				// This line is split without DeleteExtraDelimiters, so it must read "ai" and the
				// count separated by a single space.
				strR = recSS.Split(' ');
				ai = Convert.ToInt32(strR[1]);
				Global.PLn(strR[0] + " " + ai);
				// adjust array size from SnapShot:
				if(ai >= rSize)		 // this will allow expansion for larger tables
				{
					rSize = ai * 2;
					nS = new double[rSize + 1];
					q1 = new double[rSize + 1];
					q2 = new double[rSize + 1];
					ti = new string[rSize + 1];
					mi = new double[rSize + 1];
				}
				for(i = 1; i <= ai; i++)
				{
					recSS = readSSFile.ReadLine();
					recSS = Global.DeleteExtraDelimiters(recSS);
					strR = recSS.Split(' ');
					// Row fields are index, n, q1, q2, 2n (ignored), quoted time, and ways.
					ix = Convert.ToInt32(strR[0]);
					nS[i] = Convert.ToDouble(strR[1]);
					q1[i] = Convert.ToDouble(strR[2]);
					q2[i] = Convert.ToDouble(strR[3]);
					// Splitting on spaces works here because FormatTime output contains none.
					ti[i] = strR[5].Trim('"');	// written between quotes
					mi[i] = Convert.ToDouble(strR[6]);
					if(i == 1 || i == ai)
						Global.PLn("" + ix + " " + q1[i] + " " + q2[i] + " " +
							(2 * ix) + " " + RSt(ti[i], 1) + " " + mi[i]);
					if(i == 1)
						Global.PLn(" . . .");
				}
		// Note: we throw away the ending message that says
		// this is the end of the file...
				recSS = readSSFile.ReadLine();
				Global.PLn(recSS);
			}
			catch(Exception e)
			{
				Global.PLn("Exception: " + e.Message);
			}
			finally
			{
				// Clearing the flag even after a failure stops DoEvents from retrying on every
				// pass; PrintCurrent runs only if the file was opened.
				flagReadSnapShot = false;
				if(readSSFile != null)
				{
					readSSFile.Close();
			// print the current state:
					PrintCurrent();
				}
			}
		} // end ReadSnapShot

		private void TimeIt()
		{
			// in seconds after last boot-up:
			//   time0 = start time
			//   time1 = latest time
			//   timeD = (time1 - time0) display time
			// make sure clock rollover does not fluster us:

			time1 = System.Environment.TickCount / 1000;
			// TickCount wraps around. When the reading goes backwards, time0 is moved back by
			// 2147483 seconds (2^31 ms).
			if(time1 < timeP)
				time0 -= (int)(Math.Pow(2, 31)/1000);
			timeP = time1;
			timeD = time1 - time0;
			sTime = FormatTime(timeD);         
		} // end TimeIt()

		/// <summary>
		/// The modal box blocks the search loop. Rebasing time0 to time1 − t leaves the paused time
		/// out of the elapsed total.
		/// </summary>
		private void WaitForPause()
		{
			int t;
			buttonPause.Text = "OK";
			DisableClicks();
			TimeIt();
			t = timeD;
			System.Windows.Forms.MessageBox.Show(Global.pName + " is Paused. OK to Resume?",
				Global.title, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			TimeIt();
			// adjust timer:
			time0 = time1 - t;
			flagPause = false;
			buttonPause.Text = "Pause";
			EnableClicks();
			buttonPause.Focus();
		} // end waitForPause()

		/// <summary>
		/// Returns true on Yes, after setting flagQuit and disabling the controls.
		/// </summary>
		private bool TestQuit()
		{
			DialogResult x = System.Windows.Forms.MessageBox.Show("Are you sure you want to quit?",
				Global.title, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(x == System.Windows.Forms.DialogResult.Yes)
			{
				DisableClicks();
				flagQuit = true;
			}
			return(x == DialogResult.Yes);
		} // end TestQuit();

		/// <summary>
		/// Pumps messages until flagQuit is set. Because Quit and Exit are disabled, closing the
		/// window (RunForm_Closing → TestQuit) is the way left to set it. It then shows the startup
		/// form, disposes this one and clears runFormUp.
		/// </summary>
		private void WaitToQuit()
		{
			try
			{
				DisableClicks();
				while(true)
				{
					System.Windows.Forms.Application.DoEvents();
					if(flagQuit)
					{
						objStartupForm.Show();
						Dispose(true);
						Global.runFormUp = false;
						return;		// done!
					}
				} // end loop
			} // end try
			catch (System.SystemException)
			{
				// A failure while waiting sets StartupForm.flagAbort and disposes the form.
				StartupForm.flagAbort = true;
				Dispose(true);	
			}
		} // end waitToQuit()

		/// <summary>
		/// Prints the table to the output box and to the results file; a too-large run writes to
		/// RFile.Too with no backup.
		/// </summary>
		private void WriteResults()
		{
			double f;
			int nprn;
			StreamWriter sw = null;
			Global.runTextOut.Text = "";
			// get current date and time:
			DateTimePicker dtPicker = new DateTimePicker();
			string strD = dtPicker.Value.ToString();
			// update and format timer:
			TimeIt();
			try
			{
				if(ai > rSize)		// this should not occur!
					ai = rSize;
				// open the writer:
				if(flagTooLarge)
				{
					sw = new StreamWriter(rFToo, false, Encoding.ASCII);
				}
				else
				{
				// hold onto previous results file:
					if(File.Exists(rFile))
					{
						if(File.Exists(rFBak)) {File.Delete(rFBak);}
						File.Move(rFile, rFBak);
					}
					sw = new StreamWriter(rFile, false, Encoding.ASCII);
				}
				// print headers:
				sw.WriteLine("");
				sw.WriteLine(Global.name1);
				sw.WriteLine(Global.name2);
				sw.WriteLine(Global.version);
				sw.WriteLine(Global.author);
				sw.WriteLine(Global.address);
				if(flagTooLarge)
				{
					TOut(sw, "");
					TOut(sw, "        >>>>>>>>>>>> Numbers got too large! <<<<<<<<<<<<");
				}
				TOut(sw, "");
				TOut(sw, Global.pName + ": Max prime tested =" + RSt(p1,13) + "  #" +
					RSt(pi, 11) + RSt(sTime, 13));
				TOut(sw, "");
				TOut(sw, "  SEQUENCE: A135733" + "                                Elapsed");
				TOut(sw, "    n         k       p_i       p_j        2k       Time        Ways");
				nprn = 1;
				// With the sentinel −1, the first row gets f = mi[1], so it prints mi[1] + 1 lines
				// covering ways 0 through mi[1].
				mi[0] = -1.0;	   // first one's gotta go!
				int si;
				si = 1;
				while(si <= ai)
				{
					// f counts the ways values skipped since the previous row, and one line is
					// printed per value with the same n. For example, ways 2 then 5 gives f = 2,
					// printing ways 3, 4 and 5 for that n.
					f = mi[si] - mi[si - 1] - 1.0;
					while(f >= 0)
					{
						TOut(sw, RSt(nprn,5) +
							RSt(nS[si],10) + RSt(q1[si],10) + RSt(q2[si],10) +
							RSt(2*nS[si],10) + RSt(ti[si],13) +
							RSt((mi[si] - f),10));
						nprn += 1;
						f -= 1;
					}
					si += 1;
				} // end while
				TOut(sw, "End of table!");
				TOut(sw, strD);
				TOut(sw, Global.pName + ": Max prime tested =" + RSt(p1,13) + "  #" +
					RSt(pi,11) + RSt(sTime,13));
				if(flagTooLarge)
				{
					TOut(sw, "");
					TOut(sw, "        >>>>>>>>>>>> Numbers got too large! <<<<<<<<<<<<");
					if(flagOnlyATest)
					{
						TOut(sw, "");
						TOut(sw, "  Not really, This Is Only A Test!");
					}
				}
				else PrintCurrent();
			} // end try
			catch(Exception e)
			{
				Global.PLn("Exception: " + e.Message);
			}
			finally
			{
				// The flag is cleared even if writing failed, so DoEvents does not retry on every
				// pass.
				flagWriteResults = false;
				if(sw != null)
				{
					sw.Close();
				}
			}
		} // end writeResults()

		/// <summary>
		/// Moves any old snapshot to the .Bak file, then writes the layout ReadSnapShot expects.
		/// </summary>
		private void WriteSnapShot()
		{
			int i;
			writeSSFile = null;
			// get current date and time:
			DateTimePicker dtPicker = new DateTimePicker();
			string strD = dtPicker.Value.ToString();
			// update and format timer:
			TimeIt();
			try
			{
				if(ai > rSize)
					ai = rSize;
				// print to the screen:
				Global.PLn("");
				Global.PLn("");
				Global.PLn("Intermediate prime number table length = " + qSize);
				Global.PLn("Size of results table = " + rSize);
				Global.PLn("Prime numbers generated per cycle = " + mC);
				Global.PLn("Number of cycles per status output = " + cyc);
				Global.PLn("");
				Global.Prn(" SnapShot - Begin ... ");
				// hold onto previous snapshot:
				if(File.Exists(sSFile))
				{
					if(File.Exists(sSFBak)) {File.Delete(sSFBak);}
					File.Move(sSFile, sSFBak);
				}
				// open the writer:
				writeSSFile = new StreamWriter(sSFile, false, Encoding.ASCII);
				// print headers:
				writeSSFile.WriteLine("File written by: " + Global.version);
				writeSSFile.WriteLine("SYSTEM = " + System.Environment.GetEnvironmentVariable("SYSTEM"));
				writeSSFile.WriteLine("File = " + sSFile + "  " + strD);
				writeSSFile.WriteLine("");
				// ReadSnapShot searches for "SnapShot:" as the second word, which works only while
				// pName is a single word.
				writeSSFile.WriteLine(Global.pName + " SnapShot: pi; p1; n; startI; prCnt; mC");
				writeSSFile.WriteLine(" " + pi + " " + p1 + " " + n + " " + startI +
					" " + prCnt + " " + mC);
				writeSSFile.WriteLine("Elapsed Time (sec):");
				writeSSFile.WriteLine(" " + timeD);
				writeSSFile.WriteLine("ai " + ai);
				for(i = 1; i <= ai; i++)
				{
					writeSSFile.Write(i);
					writeSSFile.Write(" " + nS[i]);
					writeSSFile.Write(" " + q1[i]);
					writeSSFile.Write(" " + q2[i]);
					// The 2n column is skipped when the snapshot is read back.
					writeSSFile.Write(" " + (2.0 * nS[i]));	  // check
					writeSSFile.WriteLine(" \"" + ti[i] + "\" " + mi[i]);
				}
				writeSSFile.WriteLine("End of File " + sSFile + "  (qSize = " +
				   qSize + ", rSize = " + rSize + ")");
			} // end try
			catch(Exception e)
			{
				Global.PLn("Exception: " + e.Message);
			}
			finally
			{
				Global.PLn("End");
				if(writeSSFile != null)
				{
					writeSSFile.Close();
				}
				flagWriteSnapShot = false;
				PrintCurrent();
				// Resets the hourly autosave clock, so a manual snapshot also postpones the next
				// automatic one.
				timeS = timeD;
			}
		} // end WriteSnapShot()

		private void DisableClicks () 
		{
			buttonReadSnapShot.Enabled = false;
			buttonWriteSnapShot.Enabled = false;
			buttonWriteResults.Enabled = false;
			buttonTestTooLarge.Enabled = false;
			buttonPause.Enabled = false;
			menuReadSnapShot.Enabled = false;
			menuWriteSnapShot.Enabled = false;
			menuWriteResults.Enabled = false;
			menuTestTooLarge.Enabled = false;
			menuPause.Enabled = false;
			menuHelpForm.Enabled = false;
			menuAbout.Enabled = false;
			buttonQuit.Enabled = false;
			menuExit.Enabled = false;
		} // end DisableClicks()

		private void EnableClicks () 
		{
			buttonReadSnapShot.Enabled = true;
			buttonWriteSnapShot.Enabled = true;
			buttonWriteResults.Enabled = true;
			buttonTestTooLarge.Enabled = true;
			buttonPause.Enabled = true;
			menuReadSnapShot.Enabled = true;
			menuWriteSnapShot.Enabled = true;
			menuWriteResults.Enabled = true;
			menuTestTooLarge.Enabled = true;
			menuPause.Enabled = true;
			menuHelpForm.Enabled = true;
			menuAbout.Enabled = true;
			buttonQuit.Enabled = true;
			menuExit.Enabled = true;
		} // end EnableClicks()

		/// <summary>
		/// t is in seconds. For example, 3725 gives "1:02:05" and 90061 gives "1/01:01:01"; hours
		/// are zero-padded only when a day count is shown.
		/// </summary>
		private string FormatTime(int t)
		{
			// note: the TickCount is apparantly
			// in milliseconds after the last boot-up....
			string strS, strM, strH, strD, sT;
			int sd, md, hd, dd;
			sd = t % 60;
			t -= sd;
			md = (t / 60) % 60;
			t -= (md * 60);
			hd = (t / 3600) % 24;
			dd = (t - (hd * 3600)) / 86400;
			if(dd > 0) hd += 500;
			// Adding 500 gives a three-digit string, and Substring(1,2) yields a two-digit
			// zero-padded field, so 7 becomes "507" and then "07".
			strS = Convert.ToString(500 + sd);
			strM = Convert.ToString(500 + md);
			strH = Convert.ToString(hd);
			strD = Convert.ToString(dd);
			sT = ":" + strM.Substring(1,2) + ":" +
				strS.Substring(1,2);
			if(dd > 0) sT = strD + "/" + strH.Substring(1, 2) + sT;
			else sT = strH + sT;
			return sT;
		} // end FormatTime()

		private void TOut(StreamWriter sw, string st)
		{
			Global.PLn(st);
			sw.WriteLine(st);
		} // end TOut()

		/// <summary>
		/// Right-aligns st in a field of width n, always keeping at least one leading space: "123"
		/// with n = 5 gives "  123", and "123456" gives " 123456".
		/// </summary>
		private string RSt(string st, int n)
		{
			int y;
			y = st.Length + 1;
			if(y < n) y = n;
			return(st.PadLeft(y, ' ') );
		} // end RSt()

		private string RSt(double d, int n)
		{
			string st = Convert.ToString(d);
			return RSt(st, n);
		} // end RSt()

		private void buttonPause_Click (object sender, System.EventArgs e)
		{
			flagPause = true;
		} // end buttonPause_Click ()

		private void buttonQuit_Click (object sender, System.EventArgs e)
		{
			TestQuit();
		} // end buttonQuit_Click ()

		private void buttonWriteSnapShot_Click (object sender, System.EventArgs e)
		{
			flagWriteSnapShot = true;
		} // end buttonWriteSnapShot_Click ()

		private void buttonReadSnapShot_Click (object sender, System.EventArgs e)
		{
			flagReadSnapShot = true;
		} // end buttonReadSnapShot_Click ()

		private void buttonWriteResults_Click (object sender, System.EventArgs e)
		{
			flagWriteResults = true;
		} // end buttonWriteResults_Click ()

		private void buttonTestTooLarge_Click (object sender, System.EventArgs e)
		{
			// Controls stay disabled because the next DoEvents pass throws and the too-large path
			// ends the run.
			DisableClicks();
			flagOnlyATest = true;
		} // end buttonTestTooLarge()

		private void menuAbout_Click (object sender, System.EventArgs e)
		{
			try
      {
        AboutForm MyDialog = new AboutForm();
        MyDialog.ShowDialog();
        if(MyDialog.DialogResult == DialogResult.OK)
        {
          MyDialog.Dispose();
        }
      }
			catch (System.Exception x)
			{
				Console.WriteLine(x.Message);
			}
		} // end menuAbout_Click()

		private void menuHelpForm_Click (object sender, System.EventArgs e)
		{
			this.HelpForm();
		} // end menuHelpForm_Click()

		private void HelpForm()
		{
			// A new help window opens only while Global.helpUp is below 3.
			if(Global.helpUp < 3)
			{
				HelpForm objHelpForm = new HelpForm();
				objHelpForm.Show();
				objHelpForm.Help();
			}
		} // end HelpForm()

		private void menuPause_Click (object sender, System.EventArgs e)
		{
			flagPause = true;
		} // end menuPause_Click()

		private void menuReadSnapShot_Click (object sender, System.EventArgs e)
		{
			flagReadSnapShot = true;
		} // end menuReadSnapShot_Click()

		private void menuTestTooLarge_Click (object sender, System.EventArgs e)
		{
			DisableClicks();
			flagOnlyATest = true;
		} // end menuTestTooLarge_Click()

		private void menuWriteAll_Click (object sender, System.EventArgs e)
		{
			flagWriteResults = true;
			flagWriteSnapShot = true;
		} // end menuWriteAll_Click()

		private void menuWriteResults_Click (object sender, System.EventArgs e)
		{
			flagWriteResults = true;
		} // end menuWriteResults_Click()

		private void menuWriteSnapShot_Click (object sender, System.EventArgs e)
		{
			flagWriteSnapShot = true;
		} // end menuWriteSnapShot_Click()

		private void menuExit_Click (object sender, System.EventArgs e)
		{
			buttonQuit_Click(sender, e);
		} // end menuExit_Click()

		/// <summary>
		/// Shows a radio check on the one menu item matching Global.pri, from 2 (Highest) down to
		/// −2 (Lowest).
		/// </summary>
		private void CheckPriority()
		{
			menuHighest.Checked = Global.pri == 2;
			menuAboveNormal.Checked = Global.pri == 1;
			menuNormal.Checked = Global.pri == 0;
			menuBelowNormal.Checked = Global.pri == -1;
			menuLowest.Checked = Global.pri == -2;
		}  // end CheckPriority()

		private void menuHighest_Click(object sender, System.EventArgs e)
		{
			Global.SetPriority(2);
			CheckPriority();
		}  // end menuHighest_Click()

		private void menuAboveNormal_Click(object sender, System.EventArgs e)
		{
			Global.SetPriority(1);
			CheckPriority();
		}	// end menuAboveNormal_Click()

		private void menuNormal_Click(object sender, System.EventArgs e)
		{
			Global.SetPriority(0);
			CheckPriority();
		}	// end menuNormal_Click()

		private void menuBelowNormal_Click(object sender, System.EventArgs e)
		{
			Global.SetPriority(-1);
			CheckPriority();
		}	// end menuBelowNormal_Click()

		private void menuLowest_Click(object sender, System.EventArgs e)
		{
			Global.SetPriority(-2);
			CheckPriority();
		} // end menuLowest_Click()

		private void timerRun_Tick(object sender, System.EventArgs e)
		{
			// Every 500 ms this pumps messages, in addition to the pumping done by the loop's
			// DoEvents.
			System.Windows.Forms.Application.DoEvents();
		}	// end timerRun_Tick()

		private void RunForm_Resize(object sender, System.EventArgs e)
		{
			// The output box fills the client area below the lower button row, with a 7-pixel gap
			// and 1-pixel margins.
			int y0 = buttonQuit.Top + buttonQuit.Height + 7;
			richTextOut.SetBounds(1, y0, this.ClientRectangle.Width - 2,
				this.ClientRectangle.Height - y0 - 1);
		} // end RunForm_Resize()

		private void RunForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// cancel tentative closure of form:
			e.Cancel = true;
			// test for quit
			TestQuit();
		} // end RunForm_Closing()

		private void richTextOut_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		// check for KeyDown events...
			if(e.KeyCode == System.Windows.Forms.Keys.F1) this.HelpForm();
		} // end richTextOut_KeyDown()

	} // end RunForm()

} // end MyNamespace
