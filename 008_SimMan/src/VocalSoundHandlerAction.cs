/*
 * A scenario editing dialog lets the user pick a vocal sound handler file from a tree and choose
 * whether the action starts or stops it. The tree is filled from a folder under the user base
 * directory. Picking a file stores its full path in selectedPath and shows the bare file name in
 * the text box. That path and the start/stop radio state are written out as a "path;flag;"
 * attribute string, as script code and into a unified scenario handler entry. UnPackAttributes
 * reads the attribute string back. setAttributes takes a snapshot of the attributes, and onCancel
 * restores that snapshot.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;

namespace SimMan
{
	/// <summary>
	/// Summary description for VocalSoundHandlerAction.
	/// </summary>
	public class VocalSoundHandlerAction : SimMan.ScenarioElement
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.TextBox miscHandlerTextBox;
		private System.Windows.Forms.RadioButton stopMiscHandlerLabel;
		private System.Windows.Forms.RadioButton startMiscHandlerLabel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Handler file tree, built in InitializeCustomComponents and placed inside groupBox1
		/// rather than created by the designer code.
		/// </summary>
		private MyFileTreeView theTree;
		private MyFileTreeView.FileSelectedEventHandler theTreeHandler; // Event handler for file selections
		/// <summary>
		/// Full path of the chosen file. It stays empty until a tree selection or UnPackAttributes
		/// sets it, and every output method reads it.
		/// </summary>
		private String selectedPath = "";

		public VocalSoundHandlerAction()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AdjustLayout();

			// Must run after InitializeComponent because the tree's layout reads the text box and
			// stop radio positions, and before InitializeEventHandlers, which subscribes to
			// theTree.
			InitializeCustomComponents();
			InitializeEventHandlers();
		}

		/// <summary>
		/// Initialize custom components - the file tree must be created
		/// </summary>
		private void InitializeCustomComponents()
		{
			theTree = new MyFileTreeView();
			try
			{
				// If filling fails, the exception is caught below. The tree is still placed and
				// shown, but it displays an error text instead of files.
				theTree.fill(Params.UserBase + Params.VOCAL_SOUND_HANDLERS_DIR,
					Params.VOCAL_SOUND_HANDLER_EXTENSION,false);
				if(theTree.Nodes.Count==0) // Misc Handlers folder is empty
				{
					theTree.displayBgText(true,Params.resTranslate("NoMiscHandlersAvailText"));
				}
			}
			catch(Exception re)
			{
				theTree.displayBgText(true,Params.resTranslate("ErrorLoadingMiscHandlerText"));
				Params.log(System.DateTime.Now+" (DrugHandlerAction.cs) InitializeCustomComponents() : Error loading miscellaneous handler. Message is ");
				Params.log("    "+re.Message);
			}
			// The tree sits 5 px below the text box at the same width and reaches to 5 px above
			// the stop radio. For example, a box at Y=20 with height 20 and a radio at Y=200 give
			// a tree at Y=45 with height 150.
			theTree.Location = new Point(miscHandlerTextBox.Location.X,miscHandlerTextBox.Location.Y+
				miscHandlerTextBox.Height+5);
			theTree.Size = new Size(miscHandlerTextBox.Width,stopMiscHandlerLabel.Location.Y-theTree.Location.Y-5);
			theTree.Anchor = (System.Windows.Forms.AnchorStyles.Top |
				System.Windows.Forms.AnchorStyles.Bottom |
				System.Windows.Forms.AnchorStyles.Left |
				System.Windows.Forms.AnchorStyles.Right);
			theTree.Visible = true;
			ImageList anImageList = new ImageList();
			anImageList.ImageStream = (ImageListStreamer)Params.resImages("folderFileImageListStream");
			theTree.ImageList = anImageList;
			groupBox1.Controls.Add(theTree);
		} // End InitializeCustomComponents

		/// <summary>
		/// Initialize the event handlers for tree events
		/// </summary>
		private void InitializeEventHandlers()
		{
			// Tree event handlers
			theTreeHandler = new MyFileTreeView.FileSelectedEventHandler(OnSelectedFromTree);
			theTree.FileSelected += theTreeHandler;
		} // End InitializeEventHanlders

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Event handler for double clicking on the tree, a file of the tree, to be precise
		/// - The label's text must be changed
		/// </summary>
		protected void OnSelectedFromTree(Object sender, String filenamefullpath)
		{
			String filename = filenamefullpath;
			selectedPath = filenamefullpath;
			// For a path ending in "\a\b.ext" the text box shows "b.ext". With no separator the
			// whole string is shown.
			int index = filenamefullpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			if(index!=-1)
			{
				filename = filenamefullpath.Substring(index+1);
			}
			miscHandlerTextBox.Text = filename;
		} // End OnSelectedFromTree

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(VocalSoundHandlerAction));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.miscHandlerTextBox = new System.Windows.Forms.TextBox();
			this.editButton = new System.Windows.Forms.Button();
			this.stopMiscHandlerLabel = new System.Windows.Forms.RadioButton();
			this.startMiscHandlerLabel = new System.Windows.Forms.RadioButton();
			this.contentPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			// 
			// OKButton
			// 
			this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
			this.OKButton.Name = "OKButton";
			// 
			// theCancelButton
			// 
			this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
			this.theCancelButton.Name = "theCancelButton";
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.groupBox1);
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("contentPanel.Size")));
			// 
			// testButton
			// 
			this.testButton.Name = "testButton";
			// 
			// groupBox1
			// 
			this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
			this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
			this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
			this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
			this.groupBox1.Controls.Add(this.miscHandlerTextBox);
			this.groupBox1.Controls.Add(this.editButton);
			this.groupBox1.Controls.Add(this.stopMiscHandlerLabel);
			this.groupBox1.Controls.Add(this.startMiscHandlerLabel);
			this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
			this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
			this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
			this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
			this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
			this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
			this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = resources.GetString("groupBox1.Text");
			this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
			// 
			// miscHandlerTextBox
			// 
			this.miscHandlerTextBox.AccessibleDescription = resources.GetString("miscHandlerTextBox.AccessibleDescription");
			this.miscHandlerTextBox.AccessibleName = resources.GetString("miscHandlerTextBox.AccessibleName");
			this.miscHandlerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("miscHandlerTextBox.Anchor")));
			this.miscHandlerTextBox.AutoSize = ((bool)(resources.GetObject("miscHandlerTextBox.AutoSize")));
			this.miscHandlerTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("miscHandlerTextBox.BackgroundImage")));
			this.miscHandlerTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("miscHandlerTextBox.Dock")));
			this.miscHandlerTextBox.Enabled = ((bool)(resources.GetObject("miscHandlerTextBox.Enabled")));
			this.miscHandlerTextBox.Font = ((System.Drawing.Font)(resources.GetObject("miscHandlerTextBox.Font")));
			this.miscHandlerTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("miscHandlerTextBox.ImeMode")));
			this.miscHandlerTextBox.Location = ((System.Drawing.Point)(resources.GetObject("miscHandlerTextBox.Location")));
			this.miscHandlerTextBox.MaxLength = ((int)(resources.GetObject("miscHandlerTextBox.MaxLength")));
			this.miscHandlerTextBox.Multiline = ((bool)(resources.GetObject("miscHandlerTextBox.Multiline")));
			this.miscHandlerTextBox.Name = "miscHandlerTextBox";
			this.miscHandlerTextBox.PasswordChar = ((char)(resources.GetObject("miscHandlerTextBox.PasswordChar")));
			this.miscHandlerTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("miscHandlerTextBox.RightToLeft")));
			this.miscHandlerTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("miscHandlerTextBox.ScrollBars")));
			this.miscHandlerTextBox.Size = ((System.Drawing.Size)(resources.GetObject("miscHandlerTextBox.Size")));
			this.miscHandlerTextBox.TabIndex = ((int)(resources.GetObject("miscHandlerTextBox.TabIndex")));
			this.miscHandlerTextBox.Text = resources.GetString("miscHandlerTextBox.Text");
			this.miscHandlerTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("miscHandlerTextBox.TextAlign")));
			this.miscHandlerTextBox.Visible = ((bool)(resources.GetObject("miscHandlerTextBox.Visible")));
			this.miscHandlerTextBox.WordWrap = ((bool)(resources.GetObject("miscHandlerTextBox.WordWrap")));
			// 
			// editButton
			// 
			this.editButton.AccessibleDescription = resources.GetString("editButton.AccessibleDescription");
			this.editButton.AccessibleName = resources.GetString("editButton.AccessibleName");
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("editButton.Anchor")));
			this.editButton.BackColor = System.Drawing.SystemColors.Control;
			this.editButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("editButton.BackgroundImage")));
			this.editButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("editButton.Dock")));
			this.editButton.Enabled = ((bool)(resources.GetObject("editButton.Enabled")));
			this.editButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("editButton.FlatStyle")));
			this.editButton.Font = ((System.Drawing.Font)(resources.GetObject("editButton.Font")));
			this.editButton.Image = ((System.Drawing.Image)(resources.GetObject("editButton.Image")));
			this.editButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editButton.ImageAlign")));
			this.editButton.ImageIndex = ((int)(resources.GetObject("editButton.ImageIndex")));
			this.editButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("editButton.ImeMode")));
			this.editButton.Location = ((System.Drawing.Point)(resources.GetObject("editButton.Location")));
			this.editButton.Name = "editButton";
			this.editButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("editButton.RightToLeft")));
			this.editButton.Size = ((System.Drawing.Size)(resources.GetObject("editButton.Size")));
			this.editButton.TabIndex = ((int)(resources.GetObject("editButton.TabIndex")));
			this.editButton.Text = resources.GetString("editButton.Text");
			this.editButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("editButton.TextAlign")));
			this.editButton.Visible = ((bool)(resources.GetObject("editButton.Visible")));
			this.editButton.Click += new System.EventHandler(this.OnEditClicked);
			// 
			// stopMiscHandlerLabel
			// 
			this.stopMiscHandlerLabel.AccessibleDescription = resources.GetString("stopMiscHandlerLabel.AccessibleDescription");
			this.stopMiscHandlerLabel.AccessibleName = resources.GetString("stopMiscHandlerLabel.AccessibleName");
			this.stopMiscHandlerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("stopMiscHandlerLabel.Anchor")));
			this.stopMiscHandlerLabel.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("stopMiscHandlerLabel.Appearance")));
			this.stopMiscHandlerLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stopMiscHandlerLabel.BackgroundImage")));
			this.stopMiscHandlerLabel.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopMiscHandlerLabel.CheckAlign")));
			this.stopMiscHandlerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("stopMiscHandlerLabel.Dock")));
			this.stopMiscHandlerLabel.Enabled = ((bool)(resources.GetObject("stopMiscHandlerLabel.Enabled")));
			this.stopMiscHandlerLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("stopMiscHandlerLabel.FlatStyle")));
			this.stopMiscHandlerLabel.Font = ((System.Drawing.Font)(resources.GetObject("stopMiscHandlerLabel.Font")));
			this.stopMiscHandlerLabel.Image = ((System.Drawing.Image)(resources.GetObject("stopMiscHandlerLabel.Image")));
			this.stopMiscHandlerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopMiscHandlerLabel.ImageAlign")));
			this.stopMiscHandlerLabel.ImageIndex = ((int)(resources.GetObject("stopMiscHandlerLabel.ImageIndex")));
			this.stopMiscHandlerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("stopMiscHandlerLabel.ImeMode")));
			this.stopMiscHandlerLabel.Location = ((System.Drawing.Point)(resources.GetObject("stopMiscHandlerLabel.Location")));
			this.stopMiscHandlerLabel.Name = "stopMiscHandlerLabel";
			this.stopMiscHandlerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("stopMiscHandlerLabel.RightToLeft")));
			this.stopMiscHandlerLabel.Size = ((System.Drawing.Size)(resources.GetObject("stopMiscHandlerLabel.Size")));
			this.stopMiscHandlerLabel.TabIndex = ((int)(resources.GetObject("stopMiscHandlerLabel.TabIndex")));
			this.stopMiscHandlerLabel.Text = resources.GetString("stopMiscHandlerLabel.Text");
			this.stopMiscHandlerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopMiscHandlerLabel.TextAlign")));
			this.stopMiscHandlerLabel.Visible = ((bool)(resources.GetObject("stopMiscHandlerLabel.Visible")));
			// 
			// startMiscHandlerLabel
			// 
			this.startMiscHandlerLabel.AccessibleDescription = resources.GetString("startMiscHandlerLabel.AccessibleDescription");
			this.startMiscHandlerLabel.AccessibleName = resources.GetString("startMiscHandlerLabel.AccessibleName");
			this.startMiscHandlerLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startMiscHandlerLabel.Anchor")));
			this.startMiscHandlerLabel.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("startMiscHandlerLabel.Appearance")));
			this.startMiscHandlerLabel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startMiscHandlerLabel.BackgroundImage")));
			this.startMiscHandlerLabel.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startMiscHandlerLabel.CheckAlign")));
			this.startMiscHandlerLabel.Checked = true;
			this.startMiscHandlerLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startMiscHandlerLabel.Dock")));
			this.startMiscHandlerLabel.Enabled = ((bool)(resources.GetObject("startMiscHandlerLabel.Enabled")));
			this.startMiscHandlerLabel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("startMiscHandlerLabel.FlatStyle")));
			this.startMiscHandlerLabel.Font = ((System.Drawing.Font)(resources.GetObject("startMiscHandlerLabel.Font")));
			this.startMiscHandlerLabel.Image = ((System.Drawing.Image)(resources.GetObject("startMiscHandlerLabel.Image")));
			this.startMiscHandlerLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startMiscHandlerLabel.ImageAlign")));
			this.startMiscHandlerLabel.ImageIndex = ((int)(resources.GetObject("startMiscHandlerLabel.ImageIndex")));
			this.startMiscHandlerLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startMiscHandlerLabel.ImeMode")));
			this.startMiscHandlerLabel.Location = ((System.Drawing.Point)(resources.GetObject("startMiscHandlerLabel.Location")));
			this.startMiscHandlerLabel.Name = "startMiscHandlerLabel";
			this.startMiscHandlerLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startMiscHandlerLabel.RightToLeft")));
			this.startMiscHandlerLabel.Size = ((System.Drawing.Size)(resources.GetObject("startMiscHandlerLabel.Size")));
			this.startMiscHandlerLabel.TabIndex = ((int)(resources.GetObject("startMiscHandlerLabel.TabIndex")));
			this.startMiscHandlerLabel.TabStop = true;
			this.startMiscHandlerLabel.Text = resources.GetString("startMiscHandlerLabel.Text");
			this.startMiscHandlerLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startMiscHandlerLabel.TextAlign")));
			this.startMiscHandlerLabel.Visible = ((bool)(resources.GetObject("startMiscHandlerLabel.Visible")));
			// 
			// VocalSoundHandlerAction
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "VocalSoundHandlerAction";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
		}
		#endregion

		/* This action is not an event */
		public override bool isEventType()
		{
			return false;
		} // End isEventType

		public override void UnPackAttributes(String attributes)
		{
			// A null value is treated as empty, which leaves start checked and no path.
			if(attributes==null)
				attributes = "";
			SupportClass.Tokenizer aTokenizer = new SupportClass.Tokenizer(attributes,";");
			String filenamefullpath = "";
			// Defaults to start when no second token is present. A non-numeric second token makes
			// int.Parse throw.
			int startChecked = 1;
			if(aTokenizer.HasMoreTokens())
				filenamefullpath = aTokenizer.NextToken();
			if(aTokenizer.HasMoreTokens())
				startChecked = int.Parse(aTokenizer.NextToken());
			
			if(startChecked==1)
				startMiscHandlerLabel.Checked = true;
			else
				stopMiscHandlerLabel.Checked = true;

			// An empty path leaves selectedPath and the tree selection unchanged.
			if(filenamefullpath.Length>=1)
			{
				theTree.setSelectedNodeFromPath(filenamefullpath);
				selectedPath = filenamefullpath;
			}
		} // End UnPackAttributes
			
		public override void setAttributes()
		{
			// Snapshot that onCancel feeds back into UnPackAttributes.
			theCancelAttributes = getAttributes();
		} // End setAttributes

		public override String getAttributes()
		{
			// For example, path "x" with stop checked gives "x;0;", which UnPackAttributes reads
			// back as path x with stop selected.
			String response = selectedPath;
			String startFlag = ";1";
			if(stopMiscHandlerLabel.Checked)
				startFlag = ";0";
			response+=startFlag+";";
			return response;
		} // End getAttributes

		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
			// Missing containers are created on demand. Each call then appends a new handler entry
			// to the shared list and does not replace an existing one.
			if(responseGroup.Responses == null)
			{ responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType(); }

			if(responseGroup.Responses.HandlerResponse == null)
			{ responseGroup.Responses.HandlerResponse = new Zalrevel.ScenarioFileLib.HandlerResponseType(); }

			Zalrevel.ScenarioFileLib.HandlerResponseType handlerResponse = 
				responseGroup.Responses.HandlerResponse;
			Zalrevel.ScenarioFileLib.HandlerType hartRythm = new Zalrevel.ScenarioFileLib.HandlerType();
			handlerResponse.HandlerCol.Add(hartRythm);

			hartRythm.Name = Unified.GetHandlerName(selectedPath);
			hartRythm.NewState = stopMiscHandlerLabel.Checked ? 
				Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.OFF : Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.ON;
		}

		public override String getAssociatedCode()
		{
			String response = selectedPath;
			String startFlag = " 1";
			if(stopMiscHandlerLabel.Checked)
				startFlag = " 0";
			// For example, path "x" with start checked gives SendVocalSoundHandlerAction {"x"} 1.
			response = "SendVocalSoundHandlerAction {\""+response+"\"}"+startFlag;
			return response;
		} // End getAssociatedCode

		public override String getIdentification()
		{
			String response = Params.resTranslate("startVocalSoundHandlerText")+": ";
			response+=selectedPath;
			if(stopMiscHandlerLabel.Checked)
				response = Params.resTranslate("stopVocalSoundHandlerText")+" ";
			return response;
		} // End getIdentification
		
		protected override void onCancel()
		{
			UnPackAttributes(theCancelAttributes);
		} // End onCancel
		
		public override void onExit()
		{
			// Fire a cancel if necessary
			String filenamefullpath = selectedPath;
			// With no file chosen, the dialog exits through fireCancel instead of the base exit
			// path.
			if(filenamefullpath==null || filenamefullpath.Equals("") || filenamefullpath.Equals(" "))
			{
				fireCancel(); return;
			}
			base.onExit();
		} // End onExit

		private void OnEditClicked(Object sender, EventArgs e)
		{
			// Passes the selected path with the handler extension appended to Win32.startHandler.
			Win32.startHandler(selectedPath+Params.VOCAL_SOUND_HANDLER_EXTENSION);
		} // End OnEditClicked
	}
}
