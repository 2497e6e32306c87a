/*
 * Implements the scenario editor's dialog for choosing a miscellaneous event. A menu file and the
 * program's used handler events fill a MyFileTreeView. A click in that tree (or UnPackAttributes,
 * when the dialog is reopened) sets three fields: the chosen path, its last segment and its
 * category. getAttributes, writeToUnifiedFormat, getAssociatedCode, getIdentification and onExit
 * then read those fields. The constructor must run InitializeComponent before
 * InitializeCustomComponents, because the tree is placed using the text box that
 * InitializeComponent creates.
 */
using Zalrevel.ScenarioFileLib;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SimMan
{
	public class MiscActionEvent : ScenarioElement
	{
		private MyFileTreeView theTree;
		private MyFileTreeView.FileSelectedEventHandler theTreeHandler;
		private TextBox MiscTextBox;
		private System.Windows.Forms.Label MiscLabel;

		/// <summary>
		/// Chosen tree path, its last segment and the segment before it; tree clicks and
		/// UnPackAttributes keep these three in step, and they are the fallback when the tree
		/// itself has no selected node.
		/// </summary>
		private string selectedPath;
		private string selectedString;
		private string selectedCategory;

		private System.ComponentModel.IContainer components;


		public MiscActionEvent()
		{
			InitializeComponent();
			InitializeCustomComponents();

			// These resource lookups overwrite the texts that InitializeComponent read from the
			// form's resources.
			this.Text = Params.resTranslate("titleMiscellaneousEventText");
			this.MiscLabel.Text = Params.resTranslate("titleMiscellaneousEventText");
			this.OKButton.Text = Params.resTranslate("labelOkText");
			this.theCancelButton.Text = Params.resTranslate("labelCancelText");

			AdjustLayout();
		}
		/// <summary>
		/// Only the designer container is disposed here; the tree and its image list belong to
		/// contentPanel and are released by the base form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		private void InitializeCustomComponents()
		{
			// In the designer theTree stays null, so every later member that touches it depends on
			// running outside design mode.
			if (!DesignMode)
			{
				theTree = new MyFileTreeView();
				// Puts the tree 8 pixels under the text box and stretches it to 8 pixels above the
				// panel's bottom; with the box at Y=30 and height 20 and a 300-pixel panel, the
				// tree starts at Y=58 and is 234 high.
				theTree.Location = new Point(MiscTextBox.Location.X,
											 MiscTextBox.Location.Y + MiscTextBox.Height + 8);
				theTree.Size = new Size(MiscTextBox.Width, contentPanel.Height - theTree.Location.Y - 8);
				theTree.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
				this.contentPanel.Controls.Add(theTree);
				InitializeEventHandling();

				ImageList il = new ImageList();
				il.ImageStream = (System.Windows.Forms.ImageListStreamer)(Params.resImages("folderFileImageListStream"));
				theTree.ImageList = il;

				try
				{
					// Menu entries are loaded first and handler events are appended after them; an
					// empty tree after both steps shows a background message instead of nodes.
					loadMenuNew();
					theTree.Font = new Font("tahoma", 9, FontStyle.Bold);
					TreeViewUtils tvu = new TreeViewUtils();
					ScenEdit.CurrentInstance.updateUserEvents();
					SortedList m_UsedHandlerEvents = ScenEdit.CurrentInstance.UsedHandlerEvents;
					tvu.addHandlerEventsToTree(theTree, m_UsedHandlerEvents, TreeViewUtils.MiscMenuType);

					if (this.theTree.Nodes.Count == 0)
					{
						this.theTree.displayBgText(true, Params.resTranslate("NoMiscEvAvailText"));
					}
				}
				catch (Exception exc)
				{
					// Any failure during loading leaves whatever nodes were added and only shows
					// an error message in the tree's background.
					this.theTree.displayBgText(true, Params.resTranslate("ErrLoadMiscEvText"));
					exc.ToString();
				}
			}
		}

		/// <summary>
		/// Chooses the menu source in priority order: a menu file already loaded for the scenario
		/// (under the temp URL), then the user's menu file if it exists, then the default file.
		/// </summary>
		private void loadMenuNew()
		{
			TreeViewUtils tvu = new TreeViewUtils();
			if (!Params.loadedMiscMenuFile.Equals(""))
			{
				tvu.loadFromXMLFile(theTree, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType);
			}
			else if (File.Exists(Params.MENU_FILE_MISC_FULLPATH))
			{
				tvu.loadFromXMLFile(theTree, Params.MENU_FILE_MISC_FULLPATH, TreeViewUtils.MiscMenuType);
			}
			else
			{
				tvu.loadFromXMLFile(theTree, Params.MENU_FILE_MISC_DEFAULT_FULLPATH, TreeViewUtils.MiscMenuType);
			}
		}


		/// <summary>
		/// Sets every layout, accessibility and text property of the form from its resource file.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MiscActionEvent));
			this.MiscTextBox = new System.Windows.Forms.TextBox();
			this.MiscLabel = new System.Windows.Forms.Label();
			this.contentPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.MiscTextBox);
			this.contentPanel.Controls.Add(this.MiscLabel);
			this.contentPanel.DockPadding.All = 8;
			this.contentPanel.Name = "contentPanel";
			this.contentPanel.Size = ((System.Drawing.Size)(resources.GetObject("contentPanel.Size")));
			// 
			// bottomPanel
			// 
			this.bottomPanel.DockPadding.Bottom = 8;
			this.bottomPanel.DockPadding.Left = 8;
			this.bottomPanel.DockPadding.Right = 8;
			this.bottomPanel.Location = ((System.Drawing.Point)(resources.GetObject("bottomPanel.Location")));
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = ((System.Drawing.Size)(resources.GetObject("bottomPanel.Size")));
			// 
			// testButton
			// 
			this.testButton.Location = ((System.Drawing.Point)(resources.GetObject("testButton.Location")));
			this.testButton.Name = "testButton";
			// 
			// OKButton
			// 
			this.OKButton.Location = ((System.Drawing.Point)(resources.GetObject("OKButton.Location")));
			this.OKButton.Name = "OKButton";
			this.OKButton.Size = ((System.Drawing.Size)(resources.GetObject("OKButton.Size")));
			this.OKButton.Text = resources.GetString("OKButton.Text");
			// 
			// theCancelButton
			// 
			this.theCancelButton.Location = ((System.Drawing.Point)(resources.GetObject("theCancelButton.Location")));
			this.theCancelButton.Name = "theCancelButton";
			this.theCancelButton.Size = ((System.Drawing.Size)(resources.GetObject("theCancelButton.Size")));
			this.theCancelButton.Text = resources.GetString("theCancelButton.Text");
			// 
			// MiscTextBox
			// 
			this.MiscTextBox.AccessibleDescription = resources.GetString("MiscTextBox.AccessibleDescription");
			this.MiscTextBox.AccessibleName = resources.GetString("MiscTextBox.AccessibleName");
			this.MiscTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MiscTextBox.Anchor")));
			this.MiscTextBox.AutoSize = ((bool)(resources.GetObject("MiscTextBox.AutoSize")));
			this.MiscTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MiscTextBox.BackgroundImage")));
			this.MiscTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MiscTextBox.Dock")));
			this.MiscTextBox.Enabled = ((bool)(resources.GetObject("MiscTextBox.Enabled")));
			this.MiscTextBox.Font = ((System.Drawing.Font)(resources.GetObject("MiscTextBox.Font")));
			this.MiscTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MiscTextBox.ImeMode")));
			this.MiscTextBox.Location = ((System.Drawing.Point)(resources.GetObject("MiscTextBox.Location")));
			this.MiscTextBox.MaxLength = ((int)(resources.GetObject("MiscTextBox.MaxLength")));
			this.MiscTextBox.Multiline = ((bool)(resources.GetObject("MiscTextBox.Multiline")));
			this.MiscTextBox.Name = "MiscTextBox";
			this.MiscTextBox.PasswordChar = ((char)(resources.GetObject("MiscTextBox.PasswordChar")));
			this.MiscTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MiscTextBox.RightToLeft")));
			this.MiscTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("MiscTextBox.ScrollBars")));
			this.MiscTextBox.Size = ((System.Drawing.Size)(resources.GetObject("MiscTextBox.Size")));
			this.MiscTextBox.TabIndex = ((int)(resources.GetObject("MiscTextBox.TabIndex")));
			this.MiscTextBox.Text = resources.GetString("MiscTextBox.Text");
			this.MiscTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("MiscTextBox.TextAlign")));
			this.MiscTextBox.Visible = ((bool)(resources.GetObject("MiscTextBox.Visible")));
			this.MiscTextBox.WordWrap = ((bool)(resources.GetObject("MiscTextBox.WordWrap")));
			// 
			// MiscLabel
			// 
			this.MiscLabel.AccessibleDescription = resources.GetString("MiscLabel.AccessibleDescription");
			this.MiscLabel.AccessibleName = resources.GetString("MiscLabel.AccessibleName");
			this.MiscLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("MiscLabel.Anchor")));
			this.MiscLabel.AutoSize = ((bool)(resources.GetObject("MiscLabel.AutoSize")));
			this.MiscLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("MiscLabel.Dock")));
			this.MiscLabel.Enabled = ((bool)(resources.GetObject("MiscLabel.Enabled")));
			this.MiscLabel.Font = ((System.Drawing.Font)(resources.GetObject("MiscLabel.Font")));
			this.MiscLabel.Image = ((System.Drawing.Image)(resources.GetObject("MiscLabel.Image")));
			this.MiscLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("MiscLabel.ImageAlign")));
			this.MiscLabel.ImageIndex = ((int)(resources.GetObject("MiscLabel.ImageIndex")));
			this.MiscLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("MiscLabel.ImeMode")));
			this.MiscLabel.Location = ((System.Drawing.Point)(resources.GetObject("MiscLabel.Location")));
			this.MiscLabel.Name = "MiscLabel";
			this.MiscLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("MiscLabel.RightToLeft")));
			this.MiscLabel.Size = ((System.Drawing.Size)(resources.GetObject("MiscLabel.Size")));
			this.MiscLabel.TabIndex = ((int)(resources.GetObject("MiscLabel.TabIndex")));
			this.MiscLabel.Text = resources.GetString("MiscLabel.Text");
			this.MiscLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("MiscLabel.TextAlign")));
			this.MiscLabel.Visible = ((bool)(resources.GetObject("MiscLabel.Visible")));
			// 
			// MiscActionEvent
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
			this.Name = "MiscActionEvent";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.contentPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		private void InitializeEventHandling()
		{
			theTreeHandler = new MyFileTreeView.FileSelectedEventHandler(OnSelectedFromTree);
			theTree.FileSelected += theTreeHandler;
		}


		public override bool isEventType()
		{
			return true;
		}

		/// <summary>
		/// Splits a stored path on backslashes: "A\\B\\C" gives event "C" and category "B", "B\\C"
		/// gives category "B", and a path without a backslash becomes the event with the translated
		/// misc category.
		/// </summary>
		public override void UnPackAttributes(string attributes)
		{
			if (attributes == null)
				attributes = "";

			this.selectedPath = attributes;
			int s = this.selectedPath.LastIndexOf('\\');
			if (s > -1)
			{
				this.selectedString = this.selectedPath.Substring(s+1);
				string categor = this.selectedPath.Substring(0, s);
				s = categor.LastIndexOf('\\');
				if (s > -1)
					this.selectedCategory = categor.Substring(s + 1);
				else
					this.selectedCategory = categor;
			}
			else
			{
				this.selectedString = this.selectedPath.ToString();
				this.selectedCategory = Params.resTranslate("miscText");
			}

			try {
				// Selecting the node raises the tree's AfterSelect, which reaches
				// OnSelectedFromTree and overwrites the three fields with the tree's own path;
				// lookup failures are ignored and the parsed values stay.
				this.theTree.setSelectedNodeFromPath(this.selectedPath);
			}
			catch (Exception) { }
		}


		public override string getAttributes()
		{
			string result = this.selectedPath;
			if (result == null)
				result = "";
			else
			{
				//if it's just an handler event, then differentiate these attributes
				if (result.StartsWith(TreeViewUtils.HandlerEventsPrefix))
				{
					// For handler events, the text is kept from two characters after the first
					// double quote that follows the prefix.
					result = result.Substring(result.IndexOf("\"", TreeViewUtils.HandlerEventsPrefix.Length) + 2);
				}
			}
			return result;
		}


		/// <summary>
		/// Prefers the live tree selection and its parent's text; the stored fields are used when
		/// no node is selected yet.
		/// </summary>
		public override IConditionType writeToUnifiedFormat(ConditionsType conditions)
		{
			string select;
			if (theTree.SelectedNode != null) // selected node could not be ready if selected from a tree step
				select = theTree.SelectedNode.Text;
			else
				select = this.selectedString;

			string parentString;
			if (theTree.SelectedNode != null && theTree.SelectedNode.Parent != null) // selected node could not be ready if selected from a tree step
				parentString = theTree.SelectedNode.Parent.Text;
			else
				parentString = this.selectedCategory;
			 
			return Unified.getConditionFromCustomId(conditions, select, parentString);
		}

		public void AddAllRelevantItems()
		{
			AddAllRelevantItems(Params.resTranslate("miscText"), theTree.Nodes);
		}


		/// <summary>
		/// Walks the tree depth-first and skips handler nodes and hidden subtrees; folders with
		/// children recurse with their own text as the category, empty folders become categories,
		/// and each leaf is registered under its parent category. Each leaf also goes through
		/// OnSelectedFromTree, so the fields end up holding the last leaf visited. Every node must
		/// be a MyTreeNode2 or the cast throws.
		/// </summary>
		private void AddAllRelevantItems(string category, TreeNodeCollection nodes)
		{
			foreach (TreeNode node in nodes)
			{
				if (! ((MyTreeNode2)node).IsHandler)
				{
					if (node.Nodes.Count > 0)
					{
						if (!((MyTreeNode2)node).IsHidden)
						{
							AddAllRelevantItems(node.Text, node.Nodes);
						}
					}
					else if (!((MyTreeNode2)node).IsHidden)
					{
						if (((MyTreeNode2)node).IsFolder)
						{
							Unified.AddCategory(node.Text);
						}
						else
						{
							this.OnSelectedFromTree(this, this.theTree.GetFullPath(node));
							Unified.AddClassicEvent(node.Text, category);
						}
					}
				}
			}
		}

		public override string getAssociatedCode()
		{
			string ac = this.selectedString;
			// The event name is turned back into its untranslated form before being compared or
			// encoded.
			ac = Params.DefaultMisc.retranslate(ac);

			if (ac.Equals("StomachDistension"))
				return "$SigNo == $S_STOMACH_DISTENSION";
			if (ac.Equals("ConsciousnessCheck"))
				return "$SigNo == $S_CONSCIOUSNESS_CHECK";

			byte[] byteArray = null;

			System.Text.Encoding encoding = Params.ENCODING;
			try {
			  byteArray = encoding.GetBytes(ac);
			} 
			catch (System.NotSupportedException e) {
			  System.Console.WriteLine (e);
			}

			// Writes each encoded byte as "\\x" followed by two uppercase hex digits; a byte of 10
			// becomes "\\x0A" through the zero padding.
			StringWriter sw = new StringWriter();
			for (int i = 0; i < byteArray.Length; ++i)
			{
				sw.Write("\\x");
				string hex = null;
				if (byteArray[i] < 0)
				{
					hex = String.Format("{0:X}", byteArray[i] + 256);
				}
				else
				{
					hex = String.Format("{0:X}", byteArray[i]);
				}
				if (hex.Length < 2)
					hex = "0" + hex;
				sw.Write(hex);
			}
			ac = sw.ToString();
			return "($SigNo == $S_GUI_ACTION) && (${GuiAction.Action}==\"" + ac + "\")";
		}

		public override string getIdentification()
		{
			string ac = this.selectedString;
			if (ac == null)
				ac = Params.resTranslate("ErrNoMiscText");
			else
				ac = Params.resTranslate(this.selectedString) ;
			return ac ;
		}

		public override void onExit()
		{
			string ac = this.selectedString;
			// A missing, empty or single-space selection cancels the dialog instead of accepting
			// it.
			if (ac == null || ac.Equals("") || ac.Equals(" "))
				fireCancel();
			else
				base.onExit();
		}


		/// <summary>
		/// Stores the full path and its last segment (split on the platform separator) and shows
		/// that segment translated in the text box.
		/// </summary>
		protected void OnSelectedFromTree(object sender, string filenamefullpath)
		{
			string filename = filenamefullpath;
			this.selectedPath = filenamefullpath;
			int lastindex = filenamefullpath.LastIndexOf(Path.DirectorySeparatorChar);
			if (lastindex != -1)
				filename = filenamefullpath.Substring(lastindex + 1);
			this.selectedString = filename;
		   
			this.MiscTextBox.Text = this.TranslatePath(filename);
		}
	}
}
