/*
 * Edits one scenario step that starts or stops a simulator trend. The user picks a .tnd file from
 * a tree kept current by a FileSystemWatcher, chooses one of four radio modes, and sets a start
 * time and an optional duration in minutes. The same state is written three ways: getAttributes
 * and UnPackAttributes use a semicolon string, which onCancel reapplies to restore the dialog;
 * writeToUnifiedFormat fills the unified response objects; and getAssociatedCode builds a command
 * line. The Edit button either launches the external trend editor or, once that editor has
 * announced its window through a registered message caught by WindowMessageHandler, sends it the
 * chosen file by WM_COPYDATA. In the constructor the watcher must exist before
 * InitializeCustomLayout hooks its events, and theTree must exist before InitializeEventHandlers
 * subscribes to it.
 */
namespace SimMan
{
	#region Using Directives

	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.IO;
	using System.Security.Permissions;
	using System.Runtime.InteropServices;
	using Zalrevel.ScenarioFileLib;


	#endregion

	/// <summary>
	/// This class deals with the actions that change the trend in the simulator.
	/// </summary>
	public class TrendAction : ScenarioElement
	{
		// Handler to attach and deattach to check events
		private EventHandler checkHandler;
		/// <summary>
		/// Kept in a field so the same delegate instance is the one subscribed to
		/// theTree.FileSelectedEx.
		/// </summary>
		private MyFileTreeView.FileSelectedExEventHandler theTreeHandler;
		/// <summary>
		/// Null when the trends directory is missing or TRENDS_DIR is empty, so every use checks
		/// for null first.
		/// </summary>
		private FileSystemWatcher watcher;

		/// <summary>
		/// Set from the tree or from the node found in UnPackAttributes; when true, ".tnd.cy8" is
		/// appended to the name handed to the trend editor.
		/// </summary>
		private bool isSelectedEncrypted;

		/// <summary>
		/// Set once the editor has been launched and cleared by the editor's ready message or after
		/// a name is sent, so repeated Edit clicks while the editor starts do nothing.
		/// </summary>
		private bool flagTrendStartTransmittet;
		private const string windowMessageTrendEditReadyString="TrendEditorReady";
		/// <summary>
		/// Static so the message ids are registered once per process and shared with
		/// WindowMessageHandler.WndProc.
		/// </summary>
		public static uint windowMessageTrendEditReady;
		private const string windowMessageTrendEditFileOpenString="TrendRequestFileOpen";
		public static uint windowMessageTrendEditFileOpen;
		/// <summary>
		/// Window handle of a running trend editor as reported in WParam of its ready message; 0
		/// until then.
		/// </summary>
		private int trendEditorWindowHandle =0;
		public int TrendEditorHandle
		{
			get{ return trendEditorWindowHandle; }
			set{ trendEditorWindowHandle=value; }
		}
		/// <summary>
		/// Guards InitializeWIN32Stuff so RegisterWindowMessage runs only for the first dialog
		/// created.
		/// </summary>
		private static bool registered = false;

		/// <summary>
		/// Upper limit in minutes for start time and duration; it matches the Maximum of both
		/// up-down controls, so 999 minutes caps at 59940 seconds.
		/// </summary>
		private int maxTrendTime = 999;
		/// <summary>
		/// Path of the chosen trend as given by the tree; a single space or empty string means no
		/// trend, which getAttributes, onExit and sendTrendName each test for.
		/// </summary>
		private string selectedPath = "";
		

		#region Event Handlers


		/// <summary>
		/// Keeps the full path for saving but shows only the name after the last separator, e.g.
		/// "sub\x.tnd" shows as "x.tnd"; a path with no separator is shown whole.
		/// </summary>
		protected void OnSelectedFromTree(object sender, string filenamefullpath, bool isEncrypted)
		{
			string pathOnly = filenamefullpath;
			selectedPath = filenamefullpath;

			isSelectedEncrypted = isEncrypted;

			int toplevel = filenamefullpath.LastIndexOf(Path.DirectorySeparatorChar);

			if (toplevel != -1)
				pathOnly = filenamefullpath.Substring(toplevel + 1);

			trendBox.Text = pathOnly;
		}


		// treat the trend edit button selection
		protected void OnEditClicked(object sender, System.EventArgs e)
		{
			//Start the trend Editorprogramm
			 if(!flagTrendStartTransmittet) StartTrendEditor(this.Handle.ToInt32());
		}
	
		// Treat the check and radio check selction
		protected void OnCheckChanged(object sender, System.EventArgs e)
		{
			
			// The duration checkbox has its own path: the duration controls are live only when a
			// start mode is chosen and the box is ticked.
			if (sender == durationCheckBox)
			{
				durationUpDown.Enabled = ((startTrendButton.Checked || startThisStopAll.Checked) && durationCheckBox.Checked);
				durationLabel.Enabled = durationUpDown.Enabled;

				durationUnitLabel.Enabled = durationUpDown.Enabled;
			}
			else
			{
				try
				{

					// Stop-all targets no single trend, so the selection is cleared to a single
					// space and the tree collapsed.
					if(stopAllButton.Checked)
					{
						selectedPath=" ";
						trendBox.Text="";
						theTree.CollapseAll();
					}
					else if(stopTrendButton.Checked)
					{
						theTree.Enabled = true;
					}
					// disable when i would by myself show a page
					else
					{
						theTree.Enabled = true;
					}

					// Start time and duration apply only to the two start modes; the stop modes
					// disable them, including the duration checkbox itself.
					startTimeUpDown.Enabled = (startTrendButton.Checked || startThisStopAll.Checked);
					startTimeLabel.Enabled = startTimeUpDown.Enabled;
					startTimeUnitLabel.Enabled = startTimeUpDown.Enabled;
				
		
			
						
					durationUpDown.Enabled = ((startTrendButton.Checked || startThisStopAll.Checked) && durationCheckBox.Checked);
					durationLabel.Enabled = durationUpDown.Enabled;

					durationUnitLabel.Enabled = durationUpDown.Enabled;

					durationCheckBox.Enabled = startTimeUpDown.Enabled; 
				}
				catch(Exception exc)
				{
					// Layout errors are logged rather than shown, so a failed toggle leaves the
					// dialog usable.
					Params.log(DateTime.Now.ToString() + " (TrendAction.cs) OnCheckChanged() " + exc.ToString());
				}
			}
		}


		#endregion


		#region Methods

		/// <summary>
		/// Watches file and folder name changes below the trends folder; SynchronizingObject makes
		/// the watcher raise its events on this form's UI thread, which UpdateTree needs to touch
		/// the tree.
		/// </summary>
		public TrendAction()
		{
			if (Directory.Exists(Params.UserBase + Params.TRENDS_DIR) &&
				Params.TRENDS_DIR != "")
			{
				watcher = new FileSystemWatcher();
				watcher.Path = Params.UserBase + Params.TRENDS_DIR;
				watcher.NotifyFilter = (NotifyFilters.FileName |NotifyFilters.DirectoryName);
				watcher.IncludeSubdirectories = true;
				watcher.SynchronizingObject = this;
			}
			
			
			// establish the layout of the form.
			InitializeComponent();
			// Order matters: the tree is built here, texts and layout are then applied, and only
			// after that are handlers attached to the tree and the radio buttons.
			InitializeCustomLayout();
			TranslateGUIstrings();
			AdjustLayout();
			InitializeEventHandlers();
			// Done last because it reads this.Handle, which creates the window handle if it does
			// not exist yet.
			InitializeWIN32Stuff();
		}

		/// <summary>
		/// Besides the designer components, the watcher is disposed here so it stops raising events
		/// into a disposed form.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				if (watcher != null)
				{
					watcher.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Places the tree under the name box and sizes it to fill the space down to the duration
		/// label.
		/// </summary>
		private void InitializeCustomLayout()
		{
			trendBox.Location = new System.Drawing.Point(240, 32);
			trendBox.Width = 200;
			editButton.Location = new Point(448, trendBox.Location.Y);

			theTree = new MyFileTreeView();
			theTree.MustTranslate = false;
			
			ImageList treeViewImageList = new ImageList();
			// The tree's folder and file icons come from an image stream stored in the program
			// resources.
			treeViewImageList.ImageStream = (ImageListStreamer)Params.resImages("folderFileImageListStream");
			theTree.ImageList = treeViewImageList;
						
			try
			{
				if (watcher != null)
				{
					watcher.Changed += new FileSystemEventHandler(OnChanged);
					watcher.Created += new FileSystemEventHandler(OnChanged);
					watcher.Deleted += new FileSystemEventHandler(OnChanged);
					watcher.Renamed += new RenamedEventHandler(OnRenamed);
					watcher.EnableRaisingEvents = true;
				}

				// Lists only files with the .tnd extension below the trends folder.
				theTree.fill(Params.UserBase + Params.TRENDS_DIR, ".tnd", false);

				theTree.Location = new System.Drawing.Point(trendBox.Location.X, 
					trendBox.Location.Y + trendBox.Height + 5);

				theTree.Size = new System.Drawing.Size(trendBox.Width,
					(durationLabel.Top - editButton.Bottom - 5));

				// An empty folder shows a translated hint as background text instead of a blank
				// tree.
				if (theTree.Nodes.Count == 0)
				{
					theTree.displayBgText(true, Params.resTranslate("NoTrendsAvailText"));
				}

				theTree.TabIndex= 5;

				// A placeholder node is added here and removed again in OnShown before the dialog
				// appears.
				displayErrorDummyNode = new TreeNode();
				theTree.Nodes.Add(displayErrorDummyNode);
			}
			catch (System.Exception exc)
			{
				// If reading the folder fails, the tree still goes into the panel but shows an
				// error text, and the exception message is logged on its own line.
				theTree.displayBgText(true, Params.resTranslate("ErrLoadTrendsText"));

				// Set position next to searchLabel
				theTree.Location = new System.Drawing.Point(trendBox.Location.X, 
					trendBox.Location.Y + trendBox.Height + 5);

				const string METHOD = "InitializeCustomLayout()";
				Params.log(System.DateTime.Now.ToString() + " (TrendAction.cs) " + METHOD +
					" : error loading trends from file " + Params.UserBase + Params.TRENDS_DIR +
					". Message is ");
				Params.log("    " + exc.Message);
			}
			
			contentPanel.Controls.Add(theTree);
		}

		/// <summary>
		/// Removes the placeholder node from InitializeCustomLayout if it is still present when the
		/// dialog is first shown.
		/// </summary>
		protected override void OnShown(EventArgs e)
		{
			if ((theTree != null) &&
				theTree.Nodes.Contains(displayErrorDummyNode))
			{
				theTree.Nodes.Remove(displayErrorDummyNode);
			}

			base.OnShown (e);
		}

		// Attach event handlers
		private void InitializeEventHandlers()
		{
			// All four radio buttons and the duration checkbox share one handler, which works out
			// from sender and current checks what to enable.
			theTreeHandler = new MyFileTreeView.FileSelectedExEventHandler(this.OnSelectedFromTree);
			theTree.FileSelectedEx += theTreeHandler;

			// durationCheckBox also has checkBox1_CheckedChanged from InitializeComponent; that
			// one is added first and runs first, so OnCheckChanged sets the final enabled state.
			checkHandler = new EventHandler(this.OnCheckChanged);
			startTrendButton.CheckedChanged += checkHandler;
			stopTrendButton.CheckedChanged += checkHandler;
			startThisStopAll.CheckedChanged += checkHandler;
			stopAllButton.CheckedChanged += checkHandler;
			durationCheckBox.CheckedChanged += checkHandler;
		}

		// Translate the strings of the GUI
		private void TranslateGUIstrings()
		{
			startTrendButton.Text		= Params.resTranslate("startTrendText");
			stopTrendButton.Text		= Params.resTranslate("stopTrendText");
			startThisStopAll.Text		= Params.resTranslate("startTrendStopOthersText");
			stopAllButton.Text			= Params.resTranslate("StopalltrendsText");
			durationCheckBox.Text		= Params.resTranslate("setDurationText");
			startTimeLabel.Text			= Params.resTranslate("startTimeText");
			startTimeUnitLabel.Text		= Params.resTranslate("minuteText");
			durationLabel.Text			= Params.resTranslate("durationText");
			durationUnitLabel.Text		= Params.resTranslate("minuteText");
			editButton.Text				= Params.resTranslate("trendEditText");
			OKButton.Text				= Params.resTranslate("labelOkText");
			theCancelButton.Text		= Params.resTranslate("labelCancelText");

			// Dialog title
			this.Text					= Params.resTranslate("titleTrendActionText");
		}

		/// <summary>
		/// The registered ids are the same in any process that registers the same strings, which
		/// lets the trend editor post its ready message to this form.
		/// </summary>
		private void InitializeWIN32Stuff()
		{
			if (!registered)
			{
				windowMessageTrendEditReady = Win32.RegisterWindowMessage(windowMessageTrendEditReadyString);
				windowMessageTrendEditFileOpen = Win32.RegisterWindowMessage(windowMessageTrendEditFileOpenString);
				registered = true;
			}
			// The handler is attached to this form's handle only when a window with ScenEdit's
			// title is found; otherwise the editor's ready message is not caught here.
			WindowMessageHandler cstmMessHandler = new WindowMessageHandler(this);
			if (Win32.FindWindow(null, ScenEdit.windowTitle) !=0)
			{
				cstmMessHandler.AssignHandle(this.Handle);
			}
		}

		/// <summary>
		/// If the editor window already exists, the selected file is sent to it instead of starting
		/// a second copy.
		/// </summary>
		void StartTrendEditor(int _callerFrameHandle)
		{
			if (Win32.IsWindow(TrendEditorHandle)>0)	
			{
				sendTrendName(TrendEditorHandle);
				return;
			}

			String path = Params.TrendEditorPath;
			if (!File.Exists(path))
			{
				Params.log("TrendEditor.exe not found in: " + path);
				MessageBox.Show(Params.resTranslate("TrendEditorNotFoundText"));
				return;
			}

			// the Folder where to Look for Trends (to show in the TrendEditor), without ending "\"
			String trendsFolder = Params.UserBase + Params.TRENDS_DIR;

			// Drops one trailing backslash, e.g. "C:\U\Trends\" becomes "C:\U\Trends", before the
			// folder is wrapped in quotes.
			if (trendsFolder.LastIndexOf('\\')==trendsFolder.Length-1) 
				trendsFolder = trendsFolder.Substring(0, trendsFolder.Length-1); // cut off the last "\"
			trendsFolder = "\"" + trendsFolder + "\"";

			String parameter = "  runningMode=SimMan trendsFolder=";
			parameter += trendsFolder;

			// add the extension to show the editor that this trend is encrypted
			String fileToOpen = (selectedPath + (isSelectedEncrypted ? ".tnd.cy8" : "")).Replace("\"", "");

			parameter += " fileToEdit=\"" + fileToOpen + "\"";

			// The caller's window handle is passed so the editor can post its ready message back
			// to this form.
			parameter += " callerFrameHandle="+Convert.ToString(_callerFrameHandle);
			// which parameter has to be imported...
			parameter += " lang= ";

			int neverUsed;
			string app = "\"" + path + "\"";
			// The editor is started with the folder of the trend parameter XML as its working
			// directory.
			string theTrendParamXmlPath = Path.GetDirectoryName(Params.TrendParamXmlPath);
			neverUsed = (int)Win32.ShellExecute(0, "open", app, parameter, theTrendParamXmlPath, 5);

			// Set here whether or not ShellExecute succeeded; only the ready message or a later
			// send clears it.
			flagTrendStartTransmittet =true;
		}

		private void sendGetHandle()
		{
		}

		/// <summary>
		/// Passes the selected file name to a running editor by WM_COPYDATA, tagging dwData with
		/// the registered file-open message id.
		/// </summary>
		private void sendTrendName( int trendEditorWindowHandle)
		{
			// add the extension to show the editor that this trend is encrypted
			String sendFileName = selectedPath + (isSelectedEncrypted ? ".tnd.cy8" : "");
			
			// Nothing is sent when no trend was picked and the name is not encrypted.
			if (sendFileName.Equals("")) return;
			
			Win32.COPYDATASTRUCT cds;
			cds = new Win32.COPYDATASTRUCT();
			cds.dwData = (IntPtr)Convert.ToInt32(windowMessageTrendEditFileOpen);
			// The declared size is three bytes per character: a 10-character name gives cbData =
			// 30 and is padded with zeros to 30 characters before copying.
			cds.cbData=sendFileName.Length*3; //if ware unicode +1 for finishing this write then file open will ware canceld
			// The name is padded with zeros so the buffer holds at least the declared byte count.
			IntPtr iptrFileName = System.Runtime.InteropServices.Marshal.StringToCoTaskMemAuto(sendFileName.PadRight(cds.cbData, '\0'));
			cds.lpData = iptrFileName;
			// The editor is brought to the front before the message so the user sees the file it
			// opens.
			Win32.SetForegroundWindow(trendEditorWindowHandle);
			// SendMessage blocks until the editor has handled WM_COPYDATA, which is
			// why the buffer can be freed right after it returns.
			uint returnback1 = (uint)Win32.SendMessage(trendEditorWindowHandle, 
				Win32.WM_COPYDATA, 
				Convert.ToInt32(this.Handle.ToInt32()), 
				ref cds);
			// if return value is number then it ware OK
			System.Runtime.InteropServices.Marshal.FreeCoTaskMem(iptrFileName);

			// Clearing the flag lets a later Edit click reach StartTrendEditor again, which then
			// finds the window and sends once more.
			flagTrendStartTransmittet=false;
		}

		private void OpenTrendEdit(int handle)
		{
		}

		private System.Windows.Forms.RadioButton stopAllButton;
		private System.Windows.Forms.RadioButton stopTrendButton;
		private System.Windows.Forms.RadioButton startThisStopAll;
		private System.Windows.Forms.RadioButton startTrendButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.NumericUpDown startTimeUpDown;
		private System.Windows.Forms.NumericUpDown durationUpDown;
		private System.Windows.Forms.Label startTimeLabel;
		private System.Windows.Forms.Label durationLabel;
		private System.Windows.Forms.CheckBox durationCheckBox;
		private System.Windows.Forms.Label startTimeUnitLabel;
		private System.Windows.Forms.Label durationUnitLabel;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrendAction));
			this.stopAllButton = new System.Windows.Forms.RadioButton();
			this.stopTrendButton = new System.Windows.Forms.RadioButton();
			this.startThisStopAll = new System.Windows.Forms.RadioButton();
			this.startTrendButton = new System.Windows.Forms.RadioButton();
			this.editButton = new System.Windows.Forms.Button();
			this.startTimeUpDown = new System.Windows.Forms.NumericUpDown();
			this.durationUpDown = new System.Windows.Forms.NumericUpDown();
			this.startTimeLabel = new System.Windows.Forms.Label();
			this.durationLabel = new System.Windows.Forms.Label();
			this.durationCheckBox = new System.Windows.Forms.CheckBox();
			this.treeViewImageList = new System.Windows.Forms.ImageList(this.components);
			this.trendBox = new System.Windows.Forms.TextBox();
			this.startTimeUnitLabel = new System.Windows.Forms.Label();
			this.durationUnitLabel = new System.Windows.Forms.Label();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
			this.OKCancelPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.startTimeUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.durationUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.durationUnitLabel);
			this.contentPanel.Controls.Add(this.startTimeUnitLabel);
			this.contentPanel.Controls.Add(this.trendBox);
			this.contentPanel.Controls.Add(this.startTrendButton);
			this.contentPanel.Controls.Add(this.durationCheckBox);
			this.contentPanel.Controls.Add(this.durationLabel);
			this.contentPanel.Controls.Add(this.startTimeLabel);
			this.contentPanel.Controls.Add(this.durationUpDown);
			this.contentPanel.Controls.Add(this.startTimeUpDown);
			this.contentPanel.Controls.Add(this.editButton);
			this.contentPanel.Controls.Add(this.stopAllButton);
			this.contentPanel.Controls.Add(this.stopTrendButton);
			this.contentPanel.Controls.Add(this.startThisStopAll);
			resources.ApplyResources(this.contentPanel, "contentPanel");
			// 
			// bottomPanel
			// 
			resources.ApplyResources(this.bottomPanel, "bottomPanel");
			// 
			// secondUpDown
			// 
			resources.ApplyResources(this.secondUpDown, "secondUpDown");
			// 
			// minuteUpDown
			// 
			resources.ApplyResources(this.minuteUpDown, "minuteUpDown");
			// 
			// testButton
			// 
			resources.ApplyResources(this.testButton, "testButton");
			// 
			// OKCancelPanel
			// 
			resources.ApplyResources(this.OKCancelPanel, "OKCancelPanel");
			// 
			// OKButton
			// 
			resources.ApplyResources(this.OKButton, "OKButton");
			// 
			// theCancelButton
			// 
			resources.ApplyResources(this.theCancelButton, "theCancelButton");
			// 
			// stopAllButton
			// 
			resources.ApplyResources(this.stopAllButton, "stopAllButton");
			this.stopAllButton.Name = "stopAllButton";
			// 
			// stopTrendButton
			// 
			resources.ApplyResources(this.stopTrendButton, "stopTrendButton");
			this.stopTrendButton.Name = "stopTrendButton";
			// 
			// startThisStopAll
			// 
			resources.ApplyResources(this.startThisStopAll, "startThisStopAll");
			this.startThisStopAll.Name = "startThisStopAll";
			// 
			// startTrendButton
			// 
			this.startTrendButton.Checked = true;
			resources.ApplyResources(this.startTrendButton, "startTrendButton");
			this.startTrendButton.Name = "startTrendButton";
			this.startTrendButton.TabStop = true;
			// 
			// editButton
			// 
			resources.ApplyResources(this.editButton, "editButton");
			this.editButton.BackColor = System.Drawing.SystemColors.Control;
			this.editButton.Name = "editButton";
			this.editButton.UseVisualStyleBackColor = false;
			this.editButton.Click += new System.EventHandler(this.OnEditClicked);
			// 
			// startTimeUpDown
			// 
			resources.ApplyResources(this.startTimeUpDown, "startTimeUpDown");
			this.startTimeUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.startTimeUpDown.Name = "startTimeUpDown";
			this.startTimeUpDown.Leave += new System.EventHandler(this.startTimeUpDown_Leave);
			// 
			// durationUpDown
			// 
			resources.ApplyResources(this.durationUpDown, "durationUpDown");
			this.durationUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.durationUpDown.Name = "durationUpDown";
			this.durationUpDown.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.durationUpDown.Leave += new System.EventHandler(this.durationUpDown_Leave);
			// 
			// startTimeLabel
			// 
			resources.ApplyResources(this.startTimeLabel, "startTimeLabel");
			this.startTimeLabel.Name = "startTimeLabel";
			// 
			// durationLabel
			// 
			resources.ApplyResources(this.durationLabel, "durationLabel");
			this.durationLabel.Name = "durationLabel";
			// 
			// durationCheckBox
			// 
			resources.ApplyResources(this.durationCheckBox, "durationCheckBox");
			this.durationCheckBox.Name = "durationCheckBox";
			this.durationCheckBox.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// treeViewImageList
			// 
			this.treeViewImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			resources.ApplyResources(this.treeViewImageList, "treeViewImageList");
			this.treeViewImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// trendBox
			// 
			resources.ApplyResources(this.trendBox, "trendBox");
			this.trendBox.Name = "trendBox";
			this.trendBox.ReadOnly = true;
			// 
			// startTimeUnitLabel
			// 
			resources.ApplyResources(this.startTimeUnitLabel, "startTimeUnitLabel");
			this.startTimeUnitLabel.Name = "startTimeUnitLabel";
			// 
			// durationUnitLabel
			// 
			resources.ApplyResources(this.durationUnitLabel, "durationUnitLabel");
			this.durationUnitLabel.Name = "durationUnitLabel";
			// 
			// TrendAction
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "TrendAction";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.startTimeUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.durationUpDown)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Flips the duration field's enabled state; OnCheckChanged, subscribed later, runs after
		/// this and recomputes the same state from the checks.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if (durationUpDown.Enabled) 
			{
				durationUpDown.Enabled = false;
			} 
			else 
			{
				durationUpDown.Enabled = true;
			}
		}


		/// <summary>
		/// theTree is only assigned in InitializeCustomLayout, so size changes before that are
		/// passed to the base only; afterwards the tree keeps the name box width and ends 10 pixels
		/// above the duration label.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			if ((theTree != null) &&
				(trendBox != null))
			{
				theTree.Width = trendBox.Width;
				theTree.Height = (durationLabel.Location.Y -
					theTree.Location.Y - 10);
			}
		}

		#endregion

		#region Interface

		/// <summary>
		/// Marks this step as an action rather than an event.
		/// </summary>
		public override bool isEventType()
		{
			return false;
		}

		// Turn the trend action into a XML string
		public override string getAttributes()
		{
			// Format is path;state;start;0;duration;0;flag, with state 1 start, 9 stop, 2 start
			// and stop others, 0 stop all; e.g. start-and-stop-others at 5 minutes with a ticked
			// 10-minute duration gives "a.tnd;2;5;0;10;0;1".
			string res = selectedPath;

			string stateControl = ";1";
			string onStatus;
			if(stopTrendButton.Checked)
			{
				stateControl = ";9";
			}
			else if(stopAllButton.Checked)
			{
				stateControl = ";0";
				// Stop-all writes a single space in place of the path, which UnPackAttributes
				// reads back as a path that is not empty.
				res = " ";
			}
			else if(startThisStopAll.Checked)
			{
				stateControl = ";2";
			}

			if(durationCheckBox.Checked) onStatus = ";1";
			else onStatus = ";0";

			try
			{
				res = res + stateControl + ";" + startTimeUpDown.Value.ToString() + ";0;" + durationUpDown.Value.ToString() + ";0" + onStatus;
			}
			catch (FormatException e2)
			{
				Params.log(System.DateTime.Now.ToString() + " (TrendAction.cs) getAttributes() "+ e2.ToString());
			}
			return res;
		}

		// Turn attributes string into a GUI in ScenEdit
		public override void UnPackAttributes(string attributes)
		{
			/*<next id="TrendActions" next="Randoms">
				<text attr="/LANMERO/Courses/exampleCourse/VolumeOutputDelayTrend.trd;1;10;0;10;0;0"/>
				<key attr="a" />
				<marked attr="0" />
				<position x="6" y="456" />
			</next>*/
			// The step that contains branch addresses in the scenario xml file

			if(attributes == null) attributes= "";
			// Tokens are read in order; any missing trailing token keeps its default, and each
			// zero placeholder is skipped without being read.
			SupportClass.Tokenizer attrParts = new SupportClass.Tokenizer(attributes, ";");

			// Info about what opertaion (start stop etc) and which trend path
			string path="";

			// The state we want the trendig to be: Start, stop<
			int stateControl=1;

			if(attrParts.HasMoreTokens()) path = attrParts.NextToken();
			// int.Parse throws on non-numeric text, and assigning a value above 999 to an up-down
			// control throws because it exceeds Maximum.
			if(attrParts.HasMoreTokens()) stateControl = int.Parse(attrParts.NextToken());

			// The time at which the state shall change
			if(attrParts.HasMoreTokens()) 
			{
				string strStartTimeMin = attrParts.NextToken();
				startTimeUpDown.Value = int.Parse(strStartTimeMin);
			}

			if (attrParts.HasMoreTokens()) {
				attrParts.NextToken();
			}

			// The duration time interval
			int startStop = 0;
			if(attrParts.HasMoreTokens()) 
			{
				string strDurationTimeSec = attrParts.NextToken();
				durationUpDown.Value = int.Parse(strDurationTimeSec);
			}
			if (attrParts.HasMoreTokens()) {
				attrParts.NextToken();
			}

			// The defined state when the sumulation is finished: stop or start trending
			if(attrParts.HasMoreTokens())	startStop = int.Parse(attrParts.NextToken());
			else							startStop = 1;


			// The duration flag defaults to 1 when absent, except for an empty string, which turns
			// duration off; any other flag leaves the checkbox as it was.
			if(attributes.Equals("")) startStop = 0;
			if(startStop == 0)		// no duration please
			{
				durationCheckBox.Checked = false;
				durationLabel.Enabled = false;
				durationUpDown.Enabled = false;

				durationUnitLabel.Enabled = false;
			}
			else if(startStop == 1)	// Duration please
			{
				durationCheckBox.Checked = true;
				durationLabel.Enabled = true;
				durationUpDown.Enabled = true;

				durationUnitLabel.Enabled = true;
			}

			// which radio button to we have to push on?
			if (stateControl==1)
			{	
				startTrendButton.Checked=true;	
			}
			else if (stateControl==2) 
			{
				startThisStopAll.Checked=true;	
			}
			else if (stateControl>2) 
			{
				// Any state above 2, such as 9, selects stop-trend; a negative state selects no
				// button.
				stopTrendButton.Checked=true;						
			}
			else if (stateControl==0) 
			{	
				// Stop-all names no trend, so the tree is disabled.
				theTree.Enabled=false;
				stopAllButton.Checked=true; 
				
			}

			// Get the file and display it in the file box
			if(stateControl>0 && path.Length>=1)
			{
				 // Selecting the node also picks up its encrypted flag; a path not found in the
				 // tree is logged but still kept as selectedPath.
				 if( theTree.setSelectedNodeFromPath(path)) {
					isSelectedEncrypted = ((MyTreeNode2) theTree.SelectedNode).IsEncrypted;
				} else {
					 Unified.log(Unified.LogCategoryEnum.FileAccess, "Unable to find trend: " + path);
				 }

				selectedPath=path;				
			}


			// Enabled states are recomputed at the end, since checking radio buttons above also
			// fires OnCheckChanged in between.
			startTimeUpDown.Enabled = (startTrendButton.Checked || startThisStopAll.Checked);
			startTimeLabel.Enabled = startTimeUpDown.Enabled;
			startTimeUnitLabel.Enabled = startTimeUpDown.Enabled;

			
						
			durationUpDown.Enabled = ((startTrendButton.Checked || startThisStopAll.Checked) && durationCheckBox.Checked);
			durationLabel.Enabled = durationUpDown.Enabled;

			durationUnitLabel.Enabled = durationUpDown.Enabled;
		}

		// Set the trending action attributes into a xml-string
		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
			// Response objects are created only when absent, so several steps can add trends to
			// the same response group.
			if (responseGroup.Responses == null) responseGroup.Responses = new ResponsesType();
			if (responseGroup.Responses.TrendResponse == null) responseGroup.Responses.TrendResponse = new TrendResponseType();

			TrendResponseType trendResponse = responseGroup.Responses.TrendResponse;
		    
			// Stop-all sets only the flag and adds no trend entry.
			if(stopAllButton.Checked)
			{
				trendResponse.StopAllOther = true;
				return;
			}

			string fullpath = Params.UserBase + Params.TRENDS_DIR + selectedPath;
			bool oldVersion=false;
			// A path saved with .tnd only gets ".cy8"; one without gets ".tnd.cy8", e.g. "sub/x"
			// is checked as "sub/x.tnd.cy8".
			if (fullpath.EndsWith(".tnd"))
			{
				oldVersion=true;
				fullpath+=".cy8";
			}
			else
				fullpath+=".tnd.cy8";

			bool exists=false;
			// The encrypted file is checked only for SimStore scenarios, and only then does the
			// stored name get the ".cy8" suffix.
			if (Params.IS_SIMSTORE_SCENARIO && File.Exists(fullpath))
				exists=true;

			TrendType trend = new TrendType();
			if (oldVersion) 
			{
				trend.FileName = Unified.GetTrendName(selectedPath);
			} 
			else
			{
				trend.FileName = Unified.GetTrendName(selectedPath) + ".tnd";
			}
		    
			if(exists)	trend.FileName += ".cy8";

			trendResponse.TrendCol.Add(trend);

			if(stopTrendButton.Checked)
			{
				trend.NewState = Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.OFF;
			}
			else if(startThisStopAll.Checked)
			{
				trend.NewState = Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.ON;
				trendResponse.StopAllOther = true;
				// Minutes become seconds: a start time of 5 gives Offset_Seconds 300, and a
				// 10-minute duration gives 600.
				trend.Offset_Seconds = (uint) startTimeUpDown.Value * 60;
				if(durationCheckBox.Checked)
				{
					trend.Duration_Seconds = (uint) durationUpDown.Value * 60;
				}
			}
			else	// Start trend
			{
				trend.NewState = Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.ON;
				trend.Offset_Seconds = (uint) startTimeUpDown.Value * 60;
				if(durationCheckBox.Checked)
				{
					trend.Duration_Seconds = (uint) durationUpDown.Value * 60;
				}
			}
		}

		// Set the theCancelAttributes-property to the current attributes of this class' components 
		public override void setAttributes()
		{
			theCancelAttributes = getAttributes();
		}



		//Creates the line code for the associated action
		public override string getAssociatedCode()
		{
			// Note that the structure 
			//        SendTrendAction(Path, newstate, offsetTime, durationTime); 
			// exists but is not implemented

			string path = selectedPath; 
			// Uses the same state numbers as getAttributes, each with a leading space, e.g. stop
			// of "x" at 5 minutes gives SendTrendAction {"x"} 9 300 0; after 500.
			string newstate= " 1";
			string durationTime= "0";

			if(stopTrendButton.Checked) newstate = " 9";
			else if(stopAllButton.Checked) newstate = " 0";
			else if(startThisStopAll.Checked) newstate = " 2";


			if(durationCheckBox.Checked) durationTime = getDurationTime();

			path = "SendTrendAction {\"" + path + "\"}" + newstate + " "  + getOffsetTime() + " " + durationTime;

			if(stopTrendButton.Checked)
			{
				path = path + "; after 500";
			}

			return path;
		}

		/// <summary>
		/// Converts minutes to seconds, capped at maxTrendTime: 12 gives "720", and the cap is
		/// 59940.
		/// </summary>
		private string getDurationTime() 
		{
			int duration = ((int)durationUpDown.Value) * 60; 
			if (duration > maxTrendTime * 60) 
			{
				duration = maxTrendTime * 60;
			}
			return duration.ToString();
		}

		private string getOffsetTime() 
		{
			int offset = ((int)startTimeUpDown.Value) * 60; 
			if (offset > maxTrendTime * 60) 
			{
				offset = maxTrendTime * 60;
			}
			return offset.ToString();
		}

		//Returns the identifying string of the action
		public override string getIdentification()
		{
			// Start modes show path, start time and the optional duration; stop-trend shows only
			// the path, and stop-all shows a fixed text.
			string actionPart;

			string ident = selectedPath;
			string stateText = Params.resTranslate("startTrendActionText") + ": ";
			string startTimeText = ident + "  (" + Params.resTranslate("startText") + ": " + startTimeUpDown.Value.ToString() + " " + Params.resTranslate("minuteText");

			if(durationCheckBox.Checked)
			{
				startTimeText = startTimeText + ", " + Params.resTranslate("durationActionText") + ": " + durationUpDown.Value.ToString() + " " + Params.resTranslate("minuteText");
			}

			startTimeText = startTimeText + ")";

			actionPart = stateText + startTimeText;

			if(stopTrendButton.Checked) {
				actionPart = Params.resTranslate("stopTrendActionText") + ": " + ident;
			}
			else if(stopAllButton.Checked) {
				actionPart = Params.resTranslate("stopAllTrendsActionText");
			}
			else if(startThisStopAll.Checked) {
				actionPart = Params.resTranslate("startTrendStopOthersActionText") + ": " + startTimeText;
			}

			return actionPart ;
		}

		/// <summary>
		/// Restores the dialog from the snapshot stored by setAttributes.
		/// </summary>
		protected override void onCancel()
		{
			UnPackAttributes(theCancelAttributes);
		}

		// Treat the exit
		public override void onExit()
		{
			// The duration field is in minutes like start time; either above 999 or a duration
			// below 1 is refused and the dialog stays open.
			int startTimeMinute = (int)startTimeUpDown.Value;
			int durationTimeSeconds = (int)durationUpDown.Value;

			if (startTimeMinute > maxTrendTime || durationTimeSeconds > maxTrendTime  || durationTimeSeconds < 1) 
			{
				InvalidExit(Params.resTranslate("valueOutOfRangeText"), Params.resTranslate("titleTimeEventText"));
				return;
			}

			string path = selectedPath;

			// Without a chosen trend only stop-all may be saved; any other mode cancels the step.
			if(path == null || path.Equals("") || path.Equals(" "))
			{
				if(!stopAllButton.Checked)
				{
					fireCancel();
					return;
				}
			}

			// Non-ASCII paths are refused: the selection is cleared, a message shown and the step
			// cancelled.
			if(!Params.isAscii(path))
			{
				selectedPath = "";
				MessageBox.Show(Params.resTranslate("ErrorNonAscii"));
				fireCancel();
				return;
			}
		
			base.onExit ();
		}

		/// <summary>
		/// Refills the tree after a file system change and reselects the node that was selected
		/// before, using its full tree path.
		/// </summary>
		private void UpdateTree()
		{
			try
			{
				string selectedFull = (theTree.SelectedNode != null) ?
					theTree.SelectedNode.FullPath : "";

				theTree.fill(Params.UserBase + Params.TRENDS_DIR, ".tnd", false);

				if (selectedFull != "")
				{
					theTree.setSelectedNodeFromPath(selectedFull);
				}

				// The background hint is shown when the refilled tree is empty and hidden
				// otherwise.
				if (theTree.Nodes.Count == 0)
				{
					theTree.displayBgText(true, Params.resTranslate("NoTrendsAvailText"));
				}
				else
				{
					theTree.displayBgText(false, "");
				}
			}
			catch (ObjectDisposedException)
			{
				// this could happen if the window is disposed first while listeners are still attached, ignore it
			}
		}

		/// <summary>
		/// Content changes, creations and deletions all lead to a full refill of the tree.
		/// </summary>
		private void OnChanged(object source, FileSystemEventArgs e)
		{
			UpdateTree();
		}

		private void OnRenamed(object source, RenamedEventArgs e)
		{
			UpdateTree();
		}
		#endregion

		
		#region Fields

		private MyFileTreeView theTree;
		private System.Windows.Forms.TextBox trendBox;
		private System.Windows.Forms.ImageList treeViewImageList;
		private System.Windows.Forms.TreeNode displayErrorDummyNode;

		#endregion

		// This class makes it possible to catch the message of the trendeditor
		// Only available for invoking Forms so do not use DLL
		public class WindowMessageHandler: NativeWindow
		{
			/// <summary>
			/// The dialog whose editor handle and start flag are updated when the ready message
			/// arrives.
			/// </summary>
			TrendAction tRef;

			public WindowMessageHandler( TrendAction _t)
			{
				tRef=_t; 
			}
		
			[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
			protected override void WndProc(ref Message m)
			{
				int intHwnd = m.HWnd.ToInt32();
				// The ready message carries the editor's window handle in WParam; it is stored,
				// the start flag cleared, and 0 returned, while every other message goes to the
				// default handling.
				if (m.Msg==(long)TrendAction.windowMessageTrendEditReady)
				{
					tRef.TrendEditorHandle=m.WParam.ToInt32();
					tRef.flagTrendStartTransmittet=false;
					m.Result = IntPtr.Zero;
				}
				else
					base.WndProc (ref m);
			}

		} // End of class WindowMessageHandler

		/// <summary>
		/// Rounds to whole minutes with banker's rounding, the default for Math.Round on decimal:
		/// 2.6 becomes 3 and 2.5 becomes 2.
		/// </summary>
		private void startTimeUpDown_Leave(object sender, System.EventArgs e)
		{
			startTimeUpDown.Value = Math.Round(startTimeUpDown.Value, 0);
		}

		private void durationUpDown_Leave(object sender, System.EventArgs e)
		{
			durationUpDown.Value = Math.Round(durationUpDown.Value, 0);
		}

	} // End of class TrendAction
}
