/*
 * Runs a scenario-editor dialog for choosing a medication event from a tree. It turns that choice
 * into saved attributes, a display identification, a unified condition and a script expression.
 * The tree is filled from an XML menu file plus user handler events. The selection lives in
 * selectedPath, selectedString and selectedCategory. OnSelectedFromTree fills them when a node is
 * picked, and UnPackAttributes fills them when a saved event is reopened. The constructor must
 * build the designer controls before InitializeCustomComponents, because the tree's position and
 * size are taken from MedicTextBox and contentPanel.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Resources;
using System.IO;
using System.Windows.Forms;

using OpenSaveLibrary;
using Zalrevel.ScenarioFileLib;

namespace SimMan
{
	public class MedicationEvent : ScenarioElement
	{
        MyFileTreeView theTree;
		MyFileTreeView.FileSelectedEventHandler theTreeHandler;
      	System.Windows.Forms.Label MedicLabel;
		System.Windows.Forms.TextBox MedicTextBox;

		private SingleRangeSelector doseRange;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Leaf name of the chosen entry, e.g. "Z" for the path "X\Y\Z"; getAssociatedCode,
		/// getIdentification and onExit read it.
		/// </summary>
		private string selectedString = "";
		/// <summary>
		/// Full path of the chosen entry; this is what getAttributes saves.
		/// </summary>
		private string selectedPath = "";
		/// <summary>
		/// Parent folder name of the chosen entry, used as the category when no tree node is
		/// selected.
		/// </summary>
		private string selectedCategory = "";

		public MedicationEvent()
		{
			InitializeComponent();

			InitializeCustomComponents();

			Text = Params.resTranslate("titleMedicationEventText");
			MedicLabel.Text = Params.resTranslate("titleMedicationEventText");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");

			AdjustLayout();
		}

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
		#region Custom components



		private void InitializeCustomComponents()
		{
			// In design mode no tree is created, so theTree stays null.
			if(DesignMode) return;
			theTree = new MyFileTreeView();

			theTree.Location = new Point(MedicTextBox.Location.X, MedicTextBox.Location.Y+MedicTextBox.Height+8);
			doseRange.Visible = false;
			doseRange.Enabled = false;
			// Fills the panel height left below the text box, less an 8-pixel gap, e.g. a 300-high
			// panel with the text box bottom at 40 gives 252.
			theTree.Size = new Size(MedicTextBox.Width, contentPanel.Height - MedicTextBox.Bottom - 8);
			theTree.Anchor = AnchorStyles.Top|AnchorStyles.Bottom|AnchorStyles.Left|AnchorStyles.Right;

			contentPanel.Controls.Add(theTree);
 			InitializeEventHandling();
			ImageList sourceImageList = new ImageList();
			sourceImageList.ImageStream = (ImageListStreamer)(Params.resImages("folderFileImageListStream"));
			theTree.ImageList = sourceImageList;

			try
			{
				// Menu nodes are loaded first and handler events appended after, so an empty tree
				// means neither source gave entries.
				loadMenuNew();
				theTree.Font = new Font("tahoma", 9f, FontStyle.Bold);
				// now add handler entries

				TreeViewUtils tu = new TreeViewUtils();
				// Refreshes UsedHandlerEvents before it is read on the next line.
				ScenEdit.CurrentInstance.updateUserEvents();
				SortedList sl = ScenEdit.CurrentInstance.UsedHandlerEvents;
				tu.addHandlerEventsToTree(theTree, sl, TreeViewUtils.MedicMenuType);
				if (theTree.Nodes.Count == 0)
				{
					theTree.displayBgText(true, Params.resTranslate("NoMedicEvAvailText"));
				}
			}
			catch(Exception e)
			{
				// A loading failure shows an error text inside the tree instead of throwing out of
				// the constructor.
				theTree.displayBgText(true, Params.resTranslate("ErrLoadMedicEvText"));
				e.ToString();
			}
		}

		/// <summary>
		/// Picks one menu source in this order: the file named by Params.loadedMedicMenuFile under
		/// the temp URL, else the full menu file if it exists on disk, else the default menu file.
		/// </summary>
		private void loadMenuNew()
		{
			TreeViewUtils tvu = new TreeViewUtils();
			if (!Params.loadedMedicMenuFile.Equals(""))
			{
				// this is used when editing in a scenario mode
				tvu.loadFromXMLFile(theTree, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType);
			}
			else
			{
				if ( System.IO.File.Exists(Params.MENU_FILE_MEDIC_FULLPATH))
				{
					tvu.loadFromXMLFile(theTree, Params.MENU_FILE_MEDIC_FULLPATH, TreeViewUtils.MedicMenuType);
				}
				else
				{
					tvu.loadFromXMLFile(theTree, Params.MENU_FILE_MEDIC_DEFAULT_FULLPATH, TreeViewUtils.MedicMenuType);
				}
			}
		}

		private void InitializeEventHandling()
		{
			theTreeHandler = new MyFileTreeView.FileSelectedEventHandler(OnSelectedFromTree);
			theTree.FileSelected += theTreeHandler;
		}

		#endregion

		//-------- overrides to define this type of Event ------

		public override bool isEventType() {return true;}

		/// <summary>
		/// Uses only the first ';'-separated token, translates it to a tree path and splits it on
		/// backslashes: "X\Y\Z" gives leaf "Z" and category "Y", while a path with no backslash is
		/// itself the leaf, with the translated medic text as category. Null or empty input leaves
		/// the previous selection unchanged.
		/// </summary>
		public override void UnPackAttributes(string attributes)
		{
			if(attributes == null) {attributes="";}
			SupportClass.Tokenizer args = new SupportClass.Tokenizer(attributes, ";");
			if(args.HasMoreTokens())
			{

				selectedPath = args.NextToken();
				selectedPath = TreeViewUtils.translateEvent(selectedPath, TreeViewUtils.MedicMenuType);

				// find last part of the path:
				int idx = selectedPath.LastIndexOf('\\');
				if (idx > -1)
				{
					selectedString = selectedPath.Substring(idx+1);
					string category = selectedPath.Substring(0,idx);
					// find category:
					idx = category.LastIndexOf('\\');
					if (idx > -1)
					{
						selectedCategory = category.Substring(idx+1);
					}
					else
					{
						selectedCategory = category;
					}
				}
				else
				{
					// the entry was an HandlerEvent indentificaion/name or no category
					selectedString = selectedPath.ToString();
					selectedCategory = Params.resTranslate("medicText");
				}

		       try
				{
					// A path with no matching node is ignored, so the unpacked strings stay set
					// anyway.
					theTree.setSelectedNodeFromPath(selectedPath);
				}
				catch(Exception){}
			}
		}

		public override string getAttributes()
		{
			string res = selectedPath;
			if (res == null)
			{
				res = "";
			}
			else if (res.StartsWith(TreeViewUtils.HandlerEventsPrefix))
			{
				// Keeps the text starting two characters after the first double quote that follows
				// the prefix, e.g. a quote at index 10 keeps everything from index 12 on.
				res = res.Substring(res.IndexOf("\"", TreeViewUtils.HandlerEventsPrefix.Length)+2);
			}
			return res;
		}

		// get the identification string from the parameter string. This string is the string
		// on the workform row, trying to identify the identity of this event.
		public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
		{
			string eventName;
			string eventCategory;
			// The live tree selection takes priority; the unpacked strings are used only when no
			// node is selected.
			if (theTree.SelectedNode != null)
			{
				// the scenario file contains the IDENTIFIER value
				eventName = theTree.SelectedNode.Text;
			}
			else
			{
				eventName = selectedString;
			}
			// A top-level node has no parent, so the stored category is used for it.
			if ((theTree.SelectedNode != null) && (theTree.SelectedNode.Parent != null))
			{
				eventCategory = theTree.SelectedNode.Parent.Text;
			}
			else
			{
				eventCategory = selectedCategory;
			}
			return Unified.getConditionFromCustomId(conditions, eventName, eventCategory);
		}

		public void AddAllRelevantItems()
		{
			AddAllRelevantItems(Params.resTranslate("medicText"), theTree.Nodes);
		}
		/// <summary>
		/// Handler nodes are skipped along with their subtrees, and hidden folders cut off their
		/// subtrees. A visible leaf flagged as a folder is registered as a category. Each other
		/// visible leaf is selected through OnSelectedFromTree and added as a classic event under
		/// its parent's text. After the walk, the stored selection is the last leaf visited.
		/// </summary>
		private void AddAllRelevantItems(string category,TreeNodeCollection nodes)
		{
			foreach (System.Windows.Forms.TreeNode node in nodes)
			{
				if (((MyTreeNode2)node).IsHandler)
				{
					continue;
				}
				if (node.Nodes.Count > 0)
				{
					if (!((MyTreeNode2)node).IsHidden)
					{
						AddAllRelevantItems(node.Text, node.Nodes);
					}
				}
				else
				{
					if (!((MyTreeNode2)node).IsHidden)
					{
						if (((MyTreeNode2)node).IsFolder)
						{
							Unified.AddCategory(node.Text);
						}
						else
						{
							OnSelectedFromTree(this, theTree.GetFullPath(node));
							Unified.AddClassicEvent(node.Text,category);
						}
					}
				}
			}
		}

		public override string getAssociatedCode()
		{
			string medicineName = selectedString;
			medicineName = Params.DefaultMedication.retranslate(medicineName);

			// This one retranslated name maps to a fixed signal test instead of a name comparison.
			if (medicineName.Equals("WrongDose"))
			{
				return "$SigNo == $S_WRONG_DOSE";
			}

			byte[] strByteData = null;
			System.Text.Encoding enc = Params.ENCODING;
			try {
				// The name is encoded with Params.ENCODING, and every byte is written as \xHH,
				// e.g. bytes 0x41 0x42 become \x41\x42 inside the quoted comparison.
				strByteData = enc.GetBytes(medicineName);
			} catch (System.NotSupportedException e) {System.Console.WriteLine(e);}

			System.IO.StringWriter writeStream = new System.IO.StringWriter();

			for (int i = 0 ; i < strByteData.Length ; i++)
			{
				writeStream.Write("\\x"); // Hex. Byte Identifier

				string hexString = null;
				if (strByteData[i] < 0)
				{
					hexString = System.String.Format("{0:X}", strByteData[i]+256);
				}
				else
				{
					hexString = System.String.Format("{0:X}", strByteData[i]);
				}
				// Pads single hex digits so each byte takes two characters, e.g. 10 formats as "A"
				// and becomes "0A".
				if (hexString.Length < 2)
				{
					hexString = "0" + hexString;
				}
				writeStream.Write(hexString); // Hex. Value
			}
			medicineName = writeStream.ToString();

			return @"($SigNo==$S_MEDICAL_DOSE) && (${MedicalDose.MedicineName}== """ + medicineName + @""")";
		}


		public override string getIdentification()
		{
			string identification = selectedString;
			// A null selection gives a translated error text; otherwise the leaf name itself goes
			// through the resource translator.
			if (identification==null)
			{
				identification =Params.resTranslate("ErrNoMedicText");
			}
			else
			{
				identification = Params.resTranslate(selectedString);
			}
			return identification;
		}

		public override void onExit()
		{
			string s = selectedString;
			// A null, empty or single-space selection cancels instead of finishing normally.
			if ((s == null) || (s.Equals("")) || s.Equals(" "))
			{
				fireCancel();
			}
			else
			{
				base.onExit();
			}
		}



		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MedicationEvent));
			this.MedicTextBox = new System.Windows.Forms.TextBox();
			this.MedicLabel = new System.Windows.Forms.Label();
			this.doseRange = new OpenSaveLibrary.SingleRangeSelector();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			this.secondUpDown.BeginInit();
			this.minuteUpDown.BeginInit();
			this.OKCancelPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.doseRange);
			this.contentPanel.Controls.Add(this.MedicTextBox);
			this.contentPanel.Controls.Add(this.MedicLabel);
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
			this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
			// 
			// theCancelButton
			// 
			resources.ApplyResources(this.theCancelButton, "theCancelButton");
			// 
			// MedicTextBox
			// 
			resources.ApplyResources(this.MedicTextBox, "MedicTextBox");
			this.MedicTextBox.Name = "MedicTextBox";
			// 
			// MedicLabel
			// 
			resources.ApplyResources(this.MedicLabel, "MedicLabel");
			this.MedicLabel.Name = "MedicLabel";
			// 
			// doseRange
			// 
			resources.ApplyResources(this.doseRange, "doseRange");
			this.doseRange.HighBound = new decimal(new int[] {
						   5,
						   0,
						   0,
						   0});
			this.doseRange.LeftColor = System.Drawing.Color.OldLace;
			this.doseRange.LowBound = new decimal(new int[] {
						   0,
						   0,
						   0,
						   0});
			this.doseRange.Max = new decimal(new int[] {
						   5,
						   0,
						   0,
						   0});
			this.doseRange.Min = new decimal(new int[] {
						   0,
						   0,
						   0,
						   0});
			this.doseRange.Name = "doseRange";
			this.doseRange.OverLap = false;
			this.doseRange.RightColor = System.Drawing.Color.OldLace;
			this.doseRange.Step = new decimal(new int[] {
						   5,
						   0,
						   0,
						   65536});
			this.doseRange.Title = "title";
			this.doseRange.Unit = "";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "MedicationEvent";
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			this.secondUpDown.EndInit();
			this.minuteUpDown.EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/** event happens if an item in the tree has been selected
		  */
		protected void OnSelectedFromTree(object sender, string filenamefullpath)
		{
			// Stores the full path and takes the text after the last platform directory separator
			// as the leaf; with no separator, the whole string is the leaf.
			string str = filenamefullpath;
			selectedPath = filenamefullpath;
			int idx = filenamefullpath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
			if (idx != -1)
			{
				str = filenamefullpath.Substring(idx+1);
			}
			selectedString = str;
			MedicTextBox.Text = TranslatePath(str);
		}

		private void OKButton_Click(object sender, System.EventArgs e)
		{

		}
	}
}
