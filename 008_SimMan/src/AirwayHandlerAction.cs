/*
 * Scenario action editor that lets the user pick an airway handler file from a tree and choose
 * whether to start or stop it. The constructor builds the designer controls, then places a file
 * tree below the text box and hooks its selection event. A selection stores the full path in
 * selectedPath. getAttributes, getAssociatedCode, getIdentification and writeToUnifiedFormat each
 * read that path together with the stop radio button. Attributes use the form "path;flag;", where
 * flag 1 means start and 0 means stop. setAttributes takes a snapshot of them so that onCancel can
 * restore it through UnPackAttributes.
 */
using System;
using System.IO;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib;
using System.ComponentModel;
using System.Resources;
using System.Drawing;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;

namespace SimMan
{
	/// <summary>
	/// Summary description for AirwayHandlerAction.
	/// </summary>
	public class AirwayHandlerAction : SimMan.ScenarioElement
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private MyFileTreeView theTree;
		private MyFileTreeView.FileSelectedEventHandler theTreeHandler;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.TextBox ABCHandlerTextBox;
		private System.Windows.Forms.RadioButton stopABCHandlerButton;
		private System.Windows.Forms.RadioButton startABCHandlerButton;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Full path of the chosen handler file. It stays empty until a tree selection or
		/// UnPackAttributes sets it, and onExit cancels while it is empty.
		/// </summary>
		private string selectedPath="";

		public AirwayHandlerAction()
		{
			InitializeComponent();
			AdjustLayout();
			// Must run after InitializeComponent, because it reads the positions of
			// ABCHandlerTextBox and stopABCHandlerButton.
			InitializeCustomComponents();
			// Runs after InitializeCustomComponents, because theTree is created there and would
			// still be null before it.
			InitializeEventHandlers();
		}

		private void InitializeCustomComponents()
		{			
			theTree = new MyFileTreeView();
			try
			{
				theTree.fill(Params.UserBase + Params.AIRWAY_HANDLERS_DIR, Params.AIRWAY_HANDLER_EXTENSION, false);	//Fill in the tree with airway handler files
				if ( theTree.Nodes.Count == 0)
				{
					theTree.displayBgText(true, Params.resTranslate("NoABCHandlersAvailText"));
				}
			}
			catch (Exception ex)
			{
				// On a load failure the tree shows a message and stays empty, but it is still
				// positioned and added to the group box below.
				theTree.displayBgText(true, Params.resTranslate("ErrLoadingABCHandlersText"));
				// Log some info about the exception.
				Params.log(DateTime.Now.ToString()+" (AirwayHandlerAction.cs) InitializeCustomComponents() : Error loading ABC handler. Message is ");
				Params.log("    "+ex.Message);
			}

			//Determine where the TextBox is, that we want to place the tree below
			System.Drawing.Point p = ABCHandlerTextBox.Location;
			int x = p.X;
			// Puts the tree 5 pixels below the text box. For example, a box at y=20 with height 20
			// gives y=45.
			int y = p.Y+ABCHandlerTextBox.Height+5;
			theTree.Location = new System.Drawing.Point(x,y);

			//Determine how high we want the tree to be
			System.Drawing.Size s = ABCHandlerTextBox.Size;
			// Takes the width from the text box and sets the height to end 5 pixels above the stop
			// button. A button at y=200 with the tree at y=45 gives a height of 150.
			s.Height = stopABCHandlerButton.Location.Y-theTree.Location.Y-5;  // The button is located in the group box, so we need a corrected y value
			theTree.Size = s;
			theTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;	// Resize tree when this dialog is resized

			ImageList il = new ImageList();
			il.ImageStream=(ImageListStreamer)(Params.resImages("folderFileImageListStream"));
			theTree.ImageList=il;

			//Show the tree
			theTree.Visible=true;

			//Add it to the ABC group box
			groupBox1.Controls.Add(theTree);
		}

		private void InitializeEventHandlers ()
		{
			theTreeHandler = new MyFileTreeView.FileSelectedEventHandler(OnSelectedFromTree);
			theTree.FileSelected += theTreeHandler;
		}

		protected void OnSelectedFromTree(System.Object sender, string filenamefullpath)
		{			
			string filename = filenamefullpath;
			// Keeps the full path for attributes and code, while the text box shows only the part
			// after the last directory separator, passed through TranslatePath.
			selectedPath = filenamefullpath;
			//Set the label with the filename without the path.
			int dirIndex = filenamefullpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			if (dirIndex != -1)
					filename = filenamefullpath.Substring(dirIndex+1);

			ABCHandlerTextBox.Text = TranslatePath(filename);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(AirwayHandlerAction));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.ABCHandlerTextBox = new System.Windows.Forms.TextBox();
			this.editButton = new System.Windows.Forms.Button();
			this.stopABCHandlerButton = new System.Windows.Forms.RadioButton();
			this.startABCHandlerButton = new System.Windows.Forms.RadioButton();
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
			this.groupBox1.Controls.Add(this.ABCHandlerTextBox);
			this.groupBox1.Controls.Add(this.editButton);
			this.groupBox1.Controls.Add(this.stopABCHandlerButton);
			this.groupBox1.Controls.Add(this.startABCHandlerButton);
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
			// ABCHandlerTextBox
			// 
			this.ABCHandlerTextBox.AccessibleDescription = resources.GetString("ABCHandlerTextBox.AccessibleDescription");
			this.ABCHandlerTextBox.AccessibleName = resources.GetString("ABCHandlerTextBox.AccessibleName");
			this.ABCHandlerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("ABCHandlerTextBox.Anchor")));
			this.ABCHandlerTextBox.AutoSize = ((bool)(resources.GetObject("ABCHandlerTextBox.AutoSize")));
			this.ABCHandlerTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("ABCHandlerTextBox.BackgroundImage")));
			this.ABCHandlerTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("ABCHandlerTextBox.Dock")));
			this.ABCHandlerTextBox.Enabled = ((bool)(resources.GetObject("ABCHandlerTextBox.Enabled")));
			this.ABCHandlerTextBox.Font = ((System.Drawing.Font)(resources.GetObject("ABCHandlerTextBox.Font")));
			this.ABCHandlerTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("ABCHandlerTextBox.ImeMode")));
			this.ABCHandlerTextBox.Location = ((System.Drawing.Point)(resources.GetObject("ABCHandlerTextBox.Location")));
			this.ABCHandlerTextBox.MaxLength = ((int)(resources.GetObject("ABCHandlerTextBox.MaxLength")));
			this.ABCHandlerTextBox.Multiline = ((bool)(resources.GetObject("ABCHandlerTextBox.Multiline")));
			this.ABCHandlerTextBox.Name = "ABCHandlerTextBox";
			this.ABCHandlerTextBox.PasswordChar = ((char)(resources.GetObject("ABCHandlerTextBox.PasswordChar")));
			this.ABCHandlerTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("ABCHandlerTextBox.RightToLeft")));
			this.ABCHandlerTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("ABCHandlerTextBox.ScrollBars")));
			this.ABCHandlerTextBox.Size = ((System.Drawing.Size)(resources.GetObject("ABCHandlerTextBox.Size")));
			this.ABCHandlerTextBox.TabIndex = ((int)(resources.GetObject("ABCHandlerTextBox.TabIndex")));
			this.ABCHandlerTextBox.Text = resources.GetString("ABCHandlerTextBox.Text");
			this.ABCHandlerTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("ABCHandlerTextBox.TextAlign")));
			this.ABCHandlerTextBox.Visible = ((bool)(resources.GetObject("ABCHandlerTextBox.Visible")));
			this.ABCHandlerTextBox.WordWrap = ((bool)(resources.GetObject("ABCHandlerTextBox.WordWrap")));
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
			this.editButton.Click += new System.EventHandler(OnEditClicked);
			// 
			// stopABCHandlerButton
			// 
			this.stopABCHandlerButton.AccessibleDescription = resources.GetString("stopABCHandlerButton.AccessibleDescription");
			this.stopABCHandlerButton.AccessibleName = resources.GetString("stopABCHandlerButton.AccessibleName");
			this.stopABCHandlerButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("stopABCHandlerButton.Anchor")));
			this.stopABCHandlerButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("stopABCHandlerButton.Appearance")));
			this.stopABCHandlerButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stopABCHandlerButton.BackgroundImage")));
			this.stopABCHandlerButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopABCHandlerButton.CheckAlign")));
			this.stopABCHandlerButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("stopABCHandlerButton.Dock")));
			this.stopABCHandlerButton.Enabled = ((bool)(resources.GetObject("stopABCHandlerButton.Enabled")));
			this.stopABCHandlerButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("stopABCHandlerButton.FlatStyle")));
			this.stopABCHandlerButton.Font = ((System.Drawing.Font)(resources.GetObject("stopABCHandlerButton.Font")));
			this.stopABCHandlerButton.Image = ((System.Drawing.Image)(resources.GetObject("stopABCHandlerButton.Image")));
			this.stopABCHandlerButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopABCHandlerButton.ImageAlign")));
			this.stopABCHandlerButton.ImageIndex = ((int)(resources.GetObject("stopABCHandlerButton.ImageIndex")));
			this.stopABCHandlerButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("stopABCHandlerButton.ImeMode")));
			this.stopABCHandlerButton.Location = ((System.Drawing.Point)(resources.GetObject("stopABCHandlerButton.Location")));
			this.stopABCHandlerButton.Name = "stopABCHandlerButton";
			this.stopABCHandlerButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("stopABCHandlerButton.RightToLeft")));
			this.stopABCHandlerButton.Size = ((System.Drawing.Size)(resources.GetObject("stopABCHandlerButton.Size")));
			this.stopABCHandlerButton.TabIndex = ((int)(resources.GetObject("stopABCHandlerButton.TabIndex")));
			this.stopABCHandlerButton.Text = resources.GetString("stopABCHandlerButton.Text");
			this.stopABCHandlerButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopABCHandlerButton.TextAlign")));
			this.stopABCHandlerButton.Visible = ((bool)(resources.GetObject("stopABCHandlerButton.Visible")));
			// 
			// startABCHandlerButton
			// 
			this.startABCHandlerButton.AccessibleDescription = resources.GetString("startABCHandlerButton.AccessibleDescription");
			this.startABCHandlerButton.AccessibleName = resources.GetString("startABCHandlerButton.AccessibleName");
			this.startABCHandlerButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startABCHandlerButton.Anchor")));
			this.startABCHandlerButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("startABCHandlerButton.Appearance")));
			this.startABCHandlerButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startABCHandlerButton.BackgroundImage")));
			this.startABCHandlerButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startABCHandlerButton.CheckAlign")));
			this.startABCHandlerButton.Checked = true;
			this.startABCHandlerButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startABCHandlerButton.Dock")));
			this.startABCHandlerButton.Enabled = ((bool)(resources.GetObject("startABCHandlerButton.Enabled")));
			this.startABCHandlerButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("startABCHandlerButton.FlatStyle")));
			this.startABCHandlerButton.Font = ((System.Drawing.Font)(resources.GetObject("startABCHandlerButton.Font")));
			this.startABCHandlerButton.Image = ((System.Drawing.Image)(resources.GetObject("startABCHandlerButton.Image")));
			this.startABCHandlerButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startABCHandlerButton.ImageAlign")));
			this.startABCHandlerButton.ImageIndex = ((int)(resources.GetObject("startABCHandlerButton.ImageIndex")));
			this.startABCHandlerButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startABCHandlerButton.ImeMode")));
			this.startABCHandlerButton.Location = ((System.Drawing.Point)(resources.GetObject("startABCHandlerButton.Location")));
			this.startABCHandlerButton.Name = "startABCHandlerButton";
			this.startABCHandlerButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startABCHandlerButton.RightToLeft")));
			this.startABCHandlerButton.Size = ((System.Drawing.Size)(resources.GetObject("startABCHandlerButton.Size")));
			this.startABCHandlerButton.TabIndex = ((int)(resources.GetObject("startABCHandlerButton.TabIndex")));
			this.startABCHandlerButton.TabStop = true;
			this.startABCHandlerButton.Text = resources.GetString("startABCHandlerButton.Text");
			this.startABCHandlerButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startABCHandlerButton.TextAlign")));
			this.startABCHandlerButton.Visible = ((bool)(resources.GetObject("startABCHandlerButton.Visible")));
			// 
			// AirwayHandlerAction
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
			this.Name = "AirwayHandlerAction";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
		}
		#endregion

		public override bool isEventType()
		{
			return false;
		}
		
		public override void UnPackAttributes(string attributes)
		{
			if ( attributes == null)
				attributes="";
			
			SupportClass.Tokenizer tok = new SupportClass.Tokenizer(attributes, ";");
			// A missing token keeps its default: an empty path, and action 1 (start). A
			// non-numeric second token makes int.Parse throw, and any value other than 1 selects
			// stop.
			string selectpath="";
			int actiontype=1;
			if (tok.HasMoreTokens())
				selectpath = tok.NextToken();
			if (tok.HasMoreTokens())
				actiontype = int.Parse(tok.NextToken());

			if (actiontype == 1)
				startABCHandlerButton.Checked = true;
			else
				stopABCHandlerButton.Checked = true;

			// An empty path leaves both the tree selection and selectedPath as they were.
			if ( selectpath.Length >=1 )
			{
				theTree.setSelectedNodeFromPath(selectpath);  // This will select the file in the tree

				// Need to do this after setting the tree's 'setSelectedNodeFromPath', as selecting in the tree changes 'selectedPath'
				selectedPath=selectpath;
			}
		}

		public override void setAttributes()
		{
			theCancelAttributes=getAttributes();
		}

		public override string getAttributes()
		{
			string ret = "";

			ret = selectedPath;

			// For example, path "C:\h\a" with stop checked yields "C:\h\a;0;".
			string action = ";1";
			if ( stopABCHandlerButton.Checked)
			{
				action = ";0";
			}

			return ret + action + ";";
		}
			
		public override void  writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{						
			// Creates Responses and HandlerResponse only when missing, then appends a new handler
			// entry on every call.
			if (responseGroup.Responses == null)
				responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();

			if (responseGroup.Responses.HandlerResponse == null)
				responseGroup.Responses.HandlerResponse=new Zalrevel.ScenarioFileLib.HandlerResponseType();

			Zalrevel.ScenarioFileLib.HandlerResponseType theResponse = responseGroup.Responses.HandlerResponse;
				
			Zalrevel.ScenarioFileLib.HandlerType theInterface = new Zalrevel.ScenarioFileLib.HandlerType();			
			theResponse.HandlerCol.Add(theInterface);
			theInterface.Name = Unified.GetHandlerName(selectedPath);
			// The stop button maps to OFF, and anything else maps to ON.
			theInterface.NewState=stopABCHandlerButton.Checked==true?OnOffEnum.OFF:OnOffEnum.ON;
		}

		public override string getAssociatedCode()
		{
			string retVal = selectedPath;
			string action = " 1";
			if ( stopABCHandlerButton.Checked)
			{
				action = " 0";
			}
			// For example, path "a" with start checked gives: SendAirwayHandlerAction {"a"} 1.
			retVal = "SendAirwayHandlerAction {"+"\""+ retVal+"\""+"}"+action; 
			return retVal;
			
		}

		public override string getIdentification()
		{
			string retVal = Params.resTranslate("startAirwayHandlerText") + ": ";
			retVal += selectedPath;
			if ( stopABCHandlerButton.Checked) // The default case is the start case
			{
				// In the stop case the whole string is replaced, so the text holds only the stop
				// label and a space, without the path.
				retVal = Params.resTranslate("stopAirwayHandlerText") + " ";
			}
			return retVal;
		}

		protected override void onCancel()
		{			
			UnPackAttributes(theCancelAttributes);	//Set the values back to what they were when this form opened.
		}
		
		public override void onExit()
		{
			string tmp = selectedPath;
			// A null, empty or single-space path counts as no selection, so the dialog fires
			// cancel instead of the normal exit.
			if ( tmp == null || tmp.Equals("") || tmp.Equals(" ") )
				fireCancel();
			else
				base.onExit();
		}

		private void OnEditClicked(object sender, System.EventArgs e)
		{
			Win32.startHandler(selectedPath+Params.AIRWAY_HANDLER_EXTENSION);  //Open the ABC handler in the application associated with its file type
		}
	}
}
