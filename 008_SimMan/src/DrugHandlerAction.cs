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
	/// Summary description for DrugHandlerAction.
	/// </summary>
	public class DrugHandlerAction : SimMan.ScenarioElement
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private MyFileTreeView theTree;
		private MyFileTreeView.FileSelectedEventHandler theTreeHandler;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.TextBox DrugHandlerTextBox;
		private System.Windows.Forms.RadioButton stopDrugHandlerButton;
		private System.Windows.Forms.RadioButton startDrugHandlerButton;
		private System.ComponentModel.IContainer components;

		private string selectedPath="";

		public DrugHandlerAction()
		{
			InitializeComponent();
			AdjustLayout();
			// This needs the text box and stop button to exist and be placed already, because the
			// tree's position and height are worked out from them, so it must run after
			// InitializeComponent.
			InitializeCustomComponents();
			// This subscribes to theTree, so it must follow InitializeCustomComponents, which
			// creates it.
			InitializeEventHandlers();
		}

		private void InitializeCustomComponents()
		{			
			theTree = new MyFileTreeView();
			try
			{
				theTree.fill(Params.UserBase + Params.DRUG_HANDLERS_DIR, Params.DRUG_HANDLER_EXTENSION, false);	//Fill in the tree with drug handler files
				if ( theTree.Nodes.Count == 0)
				{
					theTree.displayBgText(true, Params.resTranslate("NoDrugHandlersAvailText"));
				}
			}
			catch (Exception ex)
			{
				// On failure the tree is still positioned and added below, showing this text in
				// place of files.
				theTree.displayBgText(true, Params.resTranslate("ErrLoadingDrugHandlersText"));
				// Log some info about the exception.
				Params.log(DateTime.Now.ToString()+" (DrugHandlerAction.cs) InitializeCustomComponents() : Error loading drug handler. Message is ");
				Params.log("    "+ex.Message);
			}

			//Determine where the TextBox is, that we want to place the tree below
			System.Drawing.Point p = DrugHandlerTextBox.Location;
			int x = p.X;
			int y = p.Y+DrugHandlerTextBox.Height+5;
			theTree.Location = new System.Drawing.Point(x,y);

			//Determine how high we want the tree to be
			System.Drawing.Size s = DrugHandlerTextBox.Size;
			// This leaves a 5 pixel gap above and below the tree, e.g. text box at y 20 and height
			// 20 gives tree y 45, and stop button at y 200 gives height 150.
			s.Height = stopDrugHandlerButton.Location.Y-theTree.Location.Y-5;  // The button is located in the group box, so we need a corrected y value
			theTree.Size = s;
			theTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;	// Resize tree when this dialog is resized

			ImageList il = new ImageList();
			il.ImageStream=(ImageListStreamer)(Params.resImages("folderFileImageListStream"));
			theTree.ImageList=il;

			//Show the tree
			theTree.Visible=true;

			//Add it to the group box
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
			selectedPath = filenamefullpath;
			//Set the label with the filename without the path.
			int dirIndex = filenamefullpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			// A name with no separator is shown whole.
			if (dirIndex != -1)
					filename = filenamefullpath.Substring(dirIndex+1);

			DrugHandlerTextBox.Text = TranslatePath(filename);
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
			ResourceManager resources = new ResourceManager(typeof(DrugHandlerAction));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.DrugHandlerTextBox = new System.Windows.Forms.TextBox();
			this.editButton = new System.Windows.Forms.Button();
			this.stopDrugHandlerButton = new System.Windows.Forms.RadioButton();
			this.startDrugHandlerButton = new System.Windows.Forms.RadioButton();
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
			this.groupBox1.Controls.Add(this.DrugHandlerTextBox);
			this.groupBox1.Controls.Add(this.editButton);
			this.groupBox1.Controls.Add(this.stopDrugHandlerButton);
			this.groupBox1.Controls.Add(this.startDrugHandlerButton);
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
			// DrugHandlerTextBox
			// 
			this.DrugHandlerTextBox.AccessibleDescription = resources.GetString("DrugHandlerTextBox.AccessibleDescription");
			this.DrugHandlerTextBox.AccessibleName = resources.GetString("DrugHandlerTextBox.AccessibleName");
			this.DrugHandlerTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("DrugHandlerTextBox.Anchor")));
			this.DrugHandlerTextBox.AutoSize = ((bool)(resources.GetObject("DrugHandlerTextBox.AutoSize")));
			this.DrugHandlerTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("DrugHandlerTextBox.BackgroundImage")));
			this.DrugHandlerTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("DrugHandlerTextBox.Dock")));
			this.DrugHandlerTextBox.Enabled = ((bool)(resources.GetObject("DrugHandlerTextBox.Enabled")));
			this.DrugHandlerTextBox.Font = ((System.Drawing.Font)(resources.GetObject("DrugHandlerTextBox.Font")));
			this.DrugHandlerTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("DrugHandlerTextBox.ImeMode")));
			this.DrugHandlerTextBox.Location = ((System.Drawing.Point)(resources.GetObject("DrugHandlerTextBox.Location")));
			this.DrugHandlerTextBox.MaxLength = ((int)(resources.GetObject("DrugHandlerTextBox.MaxLength")));
			this.DrugHandlerTextBox.Multiline = ((bool)(resources.GetObject("DrugHandlerTextBox.Multiline")));
			this.DrugHandlerTextBox.Name = "DrugHandlerTextBox";
			this.DrugHandlerTextBox.PasswordChar = ((char)(resources.GetObject("DrugHandlerTextBox.PasswordChar")));
			this.DrugHandlerTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("DrugHandlerTextBox.RightToLeft")));
			this.DrugHandlerTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("DrugHandlerTextBox.ScrollBars")));
			this.DrugHandlerTextBox.Size = ((System.Drawing.Size)(resources.GetObject("DrugHandlerTextBox.Size")));
			this.DrugHandlerTextBox.TabIndex = ((int)(resources.GetObject("DrugHandlerTextBox.TabIndex")));
			this.DrugHandlerTextBox.Text = resources.GetString("DrugHandlerTextBox.Text");
			this.DrugHandlerTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("DrugHandlerTextBox.TextAlign")));
			this.DrugHandlerTextBox.Visible = ((bool)(resources.GetObject("DrugHandlerTextBox.Visible")));
			this.DrugHandlerTextBox.WordWrap = ((bool)(resources.GetObject("DrugHandlerTextBox.WordWrap")));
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
			// stopDrugHandlerButton
			// 
			this.stopDrugHandlerButton.AccessibleDescription = resources.GetString("stopDrugHandlerButton.AccessibleDescription");
			this.stopDrugHandlerButton.AccessibleName = resources.GetString("stopDrugHandlerButton.AccessibleName");
			this.stopDrugHandlerButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("stopDrugHandlerButton.Anchor")));
			this.stopDrugHandlerButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("stopDrugHandlerButton.Appearance")));
			this.stopDrugHandlerButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("stopDrugHandlerButton.BackgroundImage")));
			this.stopDrugHandlerButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopDrugHandlerButton.CheckAlign")));
			this.stopDrugHandlerButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("stopDrugHandlerButton.Dock")));
			this.stopDrugHandlerButton.Enabled = ((bool)(resources.GetObject("stopDrugHandlerButton.Enabled")));
			this.stopDrugHandlerButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("stopDrugHandlerButton.FlatStyle")));
			this.stopDrugHandlerButton.Font = ((System.Drawing.Font)(resources.GetObject("stopDrugHandlerButton.Font")));
			this.stopDrugHandlerButton.Image = ((System.Drawing.Image)(resources.GetObject("stopDrugHandlerButton.Image")));
			this.stopDrugHandlerButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopDrugHandlerButton.ImageAlign")));
			this.stopDrugHandlerButton.ImageIndex = ((int)(resources.GetObject("stopDrugHandlerButton.ImageIndex")));
			this.stopDrugHandlerButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("stopDrugHandlerButton.ImeMode")));
			this.stopDrugHandlerButton.Location = ((System.Drawing.Point)(resources.GetObject("stopDrugHandlerButton.Location")));
			this.stopDrugHandlerButton.Name = "stopDrugHandlerButton";
			this.stopDrugHandlerButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("stopDrugHandlerButton.RightToLeft")));
			this.stopDrugHandlerButton.Size = ((System.Drawing.Size)(resources.GetObject("stopDrugHandlerButton.Size")));
			this.stopDrugHandlerButton.TabIndex = ((int)(resources.GetObject("stopDrugHandlerButton.TabIndex")));
			this.stopDrugHandlerButton.Text = resources.GetString("stopDrugHandlerButton.Text");
			this.stopDrugHandlerButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("stopDrugHandlerButton.TextAlign")));
			this.stopDrugHandlerButton.Visible = ((bool)(resources.GetObject("stopDrugHandlerButton.Visible")));
			// 
			// startDrugHandlerButton
			// 
			this.startDrugHandlerButton.AccessibleDescription = resources.GetString("startDrugHandlerButton.AccessibleDescription");
			this.startDrugHandlerButton.AccessibleName = resources.GetString("startDrugHandlerButton.AccessibleName");
			this.startDrugHandlerButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("startDrugHandlerButton.Anchor")));
			this.startDrugHandlerButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("startDrugHandlerButton.Appearance")));
			this.startDrugHandlerButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("startDrugHandlerButton.BackgroundImage")));
			this.startDrugHandlerButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startDrugHandlerButton.CheckAlign")));
			this.startDrugHandlerButton.Checked = true;
			this.startDrugHandlerButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("startDrugHandlerButton.Dock")));
			this.startDrugHandlerButton.Enabled = ((bool)(resources.GetObject("startDrugHandlerButton.Enabled")));
			this.startDrugHandlerButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("startDrugHandlerButton.FlatStyle")));
			this.startDrugHandlerButton.Font = ((System.Drawing.Font)(resources.GetObject("startDrugHandlerButton.Font")));
			this.startDrugHandlerButton.Image = ((System.Drawing.Image)(resources.GetObject("startDrugHandlerButton.Image")));
			this.startDrugHandlerButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startDrugHandlerButton.ImageAlign")));
			this.startDrugHandlerButton.ImageIndex = ((int)(resources.GetObject("startDrugHandlerButton.ImageIndex")));
			this.startDrugHandlerButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("startDrugHandlerButton.ImeMode")));
			this.startDrugHandlerButton.Location = ((System.Drawing.Point)(resources.GetObject("startDrugHandlerButton.Location")));
			this.startDrugHandlerButton.Name = "startDrugHandlerButton";
			this.startDrugHandlerButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("startDrugHandlerButton.RightToLeft")));
			this.startDrugHandlerButton.Size = ((System.Drawing.Size)(resources.GetObject("startDrugHandlerButton.Size")));
			this.startDrugHandlerButton.TabIndex = ((int)(resources.GetObject("startDrugHandlerButton.TabIndex")));
			this.startDrugHandlerButton.TabStop = true;
			this.startDrugHandlerButton.Text = resources.GetString("startDrugHandlerButton.Text");
			this.startDrugHandlerButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("startDrugHandlerButton.TextAlign")));
			this.startDrugHandlerButton.Visible = ((bool)(resources.GetObject("startDrugHandlerButton.Visible")));
			// 
			// DrugHandlerAction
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
			this.Name = "DrugHandlerAction";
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
			string selectpath="";
			// If the second token is missing, the action defaults to start.
			int actiontype=1;
			if (tok.HasMoreTokens())
				selectpath = tok.NextToken();
			if (tok.HasMoreTokens())
				actiontype = int.Parse(tok.NextToken());

			// Only 1 selects start; any other number selects stop.
			if (actiontype == 1)
				startDrugHandlerButton.Checked = true;
			else
				stopDrugHandlerButton.Checked = true;

			// An empty path leaves the tree selection and selectedPath as they were.
			if ( selectpath.Length >=1 )
			{
				theTree.setSelectedNodeFromPath(selectpath);  // This will select the file in the tree

				// Need to do this after setting the tree's 'setSelectedNodeFromPath', as selecting in the tree changes 'selectedPath'
				selectedPath=selectpath;
			}
		}

		public override void setAttributes()
		{
			// The snapshot that onCancel restores.
			theCancelAttributes=getAttributes();
		}

		public override string getAttributes()
		{
			string ret = "";

			ret = selectedPath;

			// The result has the form "path;1;" for start or "path;0;" for stop, which
			// UnPackAttributes reads back.
			string action = ";1";
			if ( stopDrugHandlerButton.Checked)
			{
				action = ";0";
			}

			string retVal = ret + action + ";";
			return retVal;
		}
			
		public override void  writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{						
			if (responseGroup.Responses == null)
				responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();

			if (responseGroup.Responses.HandlerResponse == null)
				responseGroup.Responses.HandlerResponse=new Zalrevel.ScenarioFileLib.HandlerResponseType();

			Zalrevel.ScenarioFileLib.HandlerResponseType theResponse = responseGroup.Responses.HandlerResponse;
				
			Zalrevel.ScenarioFileLib.HandlerType theInterface = new Zalrevel.ScenarioFileLib.HandlerType();			
			theResponse.HandlerCol.Add(theInterface);
			theInterface.Name = Unified.GetHandlerName(selectedPath);
			// Stop checked maps to OFF, otherwise ON.
			theInterface.NewState=stopDrugHandlerButton.Checked==true?OnOffEnum.OFF:OnOffEnum.ON;
		}

		public override string getAssociatedCode()
		{
			string retVal = selectedPath;
			string action = " 1";
			if ( stopDrugHandlerButton.Checked)
			{
				action = " 0";
			}
			// For example: SendDrugHandlerAction {"path"} 0 when stop is checked.
			retVal = "SendDrugHandlerAction {"+"\""+ retVal+"\""+"}"+action; 
			return retVal;
			
		}

		public override string getIdentification()
		{
			string retVal = Params.resTranslate("startDrugHandlerText") + ": ";
			retVal += selectedPath;
			if ( stopDrugHandlerButton.Checked) // The default case is the start case
			{
				retVal = Params.resTranslate("stopDrugHandlerText") + " ";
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
			// No selection, or a single space, closes as a cancel.
			if ( tmp == null || tmp.Equals("") || tmp.Equals(" ") )
				fireCancel();
			else
				base.onExit();
		}

		private void OnEditClicked(object sender, System.EventArgs e)
		{
			Win32.startHandler(selectedPath+Params.DRUG_HANDLER_EXTENSION);  //Open the drug handler in the application associated with its file type
		}
	}
}
