/*
 * Lets a scenario step choose, for each handler file found under the user's handler directory,
 * whether to start it, stop it or leave it unchanged, and whether to stop other running handlers.
 * The chosen state of each file is held only in its tree node's ImageIndex, which the radio
 * buttons, the context menu and the selection handler all write through contextNode. getAttributes
 * turns those indexes into a semicolon string and UnPackAttributes reads one back onto an already
 * filled tree, so populateTree must run first. writeToUnifiedFormat writes the same choices into a
 * response group. When the directory exists, a FileSystemWatcher reloads the tree on file changes
 * and keeps the states by saving and re-applying that string.
 */
namespace SimMan
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	
	public class GenericHandlerAction : ScenarioElement
	{
		private System.IO.FileSystemWatcher watcher;
		/// <summary>
		/// Entries of the form 'path;1' or 'path;0' queued by addOldHandler until
		/// getConvertedOldHandlers drains them.
		/// </summary>
		private ArrayList oldHandlers = new ArrayList();

		/// <summary>
		/// The three states a file node can hold, stored as its ImageIndex; the image list built in
		/// InitializeCustomComponents places the two status images at indexes 1 and 2.
		/// </summary>
		private const int noChangeIndex = 0;
		private const int startIndex = 1;
		private const int stopIndex = 2;
		/// <summary>
		/// Set by TreeView_MouseDown when the pressed node differs from the selected one; the menu
		/// actions then change only the pressed node's icon and leave the radio buttons, which
		/// mirror the selected node, untouched.
		/// </summary>
		private bool otherNodeSelectedForContextMenu;
		private System.Windows.Forms.GroupBox groupBox1;
		
		public GenericHandlerAction()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			AdjustLayout();
			
			// The watcher is created only when the directory already exists and the directory
			// setting is non-empty; otherwise watcher stays null, and every later use checks for
			// that.
			if(System.IO.Directory.Exists(Params.UserBase + Params.GENERIC_HANDLERS_DIR) && Params.GENERIC_HANDLERS_DIR != "")
			{
				watcher = new System.IO.FileSystemWatcher();
				watcher.Path = Params.UserBase + Params.GENERIC_HANDLERS_DIR;
				watcher.NotifyFilter = System.IO.NotifyFilters.FileName | System.IO.NotifyFilters.DirectoryName;
				watcher.IncludeSubdirectories = true;
				// SynchronizingObject makes the watcher raise its events on this control's UI
				// thread, so OnChanged and OnRenamed can rebuild the tree directly.
				watcher.SynchronizingObject = this;				
			}
			// The watcher must be configured before this call, because InitializeCustomComponents
			// attaches its events and then enables raising them.
			InitializeCustomComponents();
			InitializeEventHandlers();
		}

	
		private void InitializeCustomComponents()
		{
			this.Text = Params.resTranslate("genericHandlerActionToolText");
			handlersLabel.Text = Params.resTranslate("availableHandlersText");
			stopRunningHandlersCheckBox.Text = Params.resTranslate("stopRunningHandlersText");
			editButton.Text = Params.resTranslate("labelEditText");
			startRadioButton.Text = Params.resTranslate("startHandlerText");
			stopRadioButton.Text = Params.resTranslate("stopHandlerText");
			noChangeRadioButton.Text = Params.resTranslate("noChangeHandlerText");
			radioGroupBox.Text = Params.resTranslate("selectedHandler");
			OKButton.Text = Params.resTranslate("labelOkText");
			theCancelButton.Text = Params.resTranslate("labelCancelText");
			
			// Create and add menu items and event handlers...
			StartHandlerListener = new System.EventHandler(this.treeView_StartHandler);
			StopHandlerListener = new System.EventHandler(this.treeView_StopHandler);
			NoChangeListener = new System.EventHandler(this.treeView_NoChange);
			EditHandlerListener = new System.EventHandler(this.treeView_EditHandler);

			MIStartHandler = new System.Windows.Forms.MenuItem(Params.resTranslate("startHandlerText"), StartHandlerListener);
			MIStopHandler = new System.Windows.Forms.MenuItem(Params.resTranslate("stopHandlerText"), StopHandlerListener);
			MINoChange = new System.Windows.Forms.MenuItem(Params.resTranslate("noChangeHandlerText"), NoChangeListener);
			MIEditHandler = new System.Windows.Forms.MenuItem(Params.resTranslate("menuItemEditHandler"), EditHandlerListener);
			popup.MenuItems.Add(MIStartHandler);
			popup.MenuItems.Add(MIStopHandler);
			popup.MenuItems.Add(MINoChange);
			popup.MenuItems.Add(MIEditHandler);

			popup.Popup += new System.EventHandler(this.OnPopup);

			// Changed, Created and Deleted share OnChanged; raising events is enabled only after
			// all four handlers are attached.
			if(watcher != null)
			{
				watcher.Changed += new System.IO.FileSystemEventHandler(OnChanged);
				watcher.Created += new System.IO.FileSystemEventHandler(OnChanged);
				watcher.Deleted += new System.IO.FileSystemEventHandler(OnChanged);
				watcher.Renamed += new System.IO.RenamedEventHandler(OnRenamed);
				watcher.EnableRaisingEvents = true;
			}
			populateTree();
			
			System.Windows.Forms.ImageList parent = new System.Windows.Forms.ImageList();
			System.Windows.Forms.ImageList list2 = new System.Windows.Forms.ImageList();
			list2.ImageStream = (System.Windows.Forms.ImageListStreamer)Params.resImages("folderFileImageListStream");
			// Copies list2 image by image but swaps in the two status images at positions 1 and 2;
			// e.g. with four images in list2 the result is list2[0], status[0], status[1],
			// list2[3]. The loop runs over list2's count, so the result has exactly that many
			// images.
			for(int i = 0; i < list2.Images.Count; i++)
			{
				if(i == 1)
				{
					parent.Images.Add(statusImageList.Images[0]);
				}
				else if(i == 2)
				{
					parent.Images.Add(statusImageList.Images[1]);
				}
				else
				{
					parent.Images.Add(list2.Images[i]);
				}
			}
			this.theTree.ImageList = parent;
		}

		public void populateTree()
		{
			try
			{
				// The directory is created when missing so fill has a folder to read; any failure
				// here, including a failed create, is caught, shown as background text and logged.
				if(!System.IO.Directory.Exists(Params.UserBase + Params.GENERIC_HANDLERS_DIR))
				{
					System.IO.Directory.CreateDirectory(Params.UserBase + Params.GENERIC_HANDLERS_DIR);
				}
				theTree.fill(Params.UserBase + Params.GENERIC_HANDLERS_DIR, Params.GENERIC_HANDLER_EXTENSION, false);
				// When fill adds no nodes, a placeholder text is shown instead of an empty tree.
				if(theTree.Nodes.Count == 0)
				{
					theTree.displayBgText(true, Params.resTranslate("NoHandlersAvailText"));
				}
			}
			catch(Exception e5)
			{
				theTree.displayBgText(true, Params.resTranslate("ErrLoadingHandlersText"));
				Params.log(System.DateTime.Now.ToString() + " (GenericHandlerAction.cs) InitializeCustomComponents() : Error loading handler. Message is ");
				Params.log("    " + e5.Message);
			}

		}
		
		
		//Event handlers...
		private void InitializeEventHandlers()
		{

			// Setup file and folder selection listeners...
			this.theFileTreeHandler = new MyFileTreeView.FileSelectedEventHandler(this.OnSelectedFromTree);
			this.theTree.FileSelected += theFileTreeHandler;
			this.theFolderTreeHandler = new MyFileTreeView.FolderSelectedEventHandler(this.OnSelectedFromTree);
			this.theTree.FolderSelected += theFolderTreeHandler;
		}

		
		//File selected handler...
		protected void OnSelectedFromTree(System.Object sender, String filenamefullpath)
		{
			// Handles both file and folder selection; folders get the radio group disabled because
			// the serializers only ever read file nodes' states.
			MyTreeNode2 node = (MyTreeNode2)theTree.SelectedNode;
			
			radioGroupBox.Enabled = !node.IsFolder;
			
			// TreeView_MouseDown sets contextNode on a press; a selection, by mouse or keyboard,
			// makes it the selected node, which the radio buttons change.
			this.contextNode = node;
			// Any state other than start or stop, including no-change, is switched to start just
			// by selecting the node; e.g. selecting a node at index 0 leaves it at index 1 with
			// the start button checked.
			if(node.ImageIndex != startIndex && node.ImageIndex != stopIndex)
			{
				node.ImageIndex = startIndex;
				this.SetHandlerToStartedWhenSelected();
			}
			// A button that changes to checked raises CheckedChanged, which calls the matching
			// treeView_ handler on contextNode; since contextNode is this node, its icon is
			// rewritten with the same value.
			this.startRadioButton.Checked = (node.ImageIndex == startIndex);
			this.stopRadioButton.Checked = (node.ImageIndex == stopIndex);
			this.noChangeRadioButton.Checked = (node.ImageIndex == noChangeIndex);
		}
		
		private System.Windows.Forms.ContextMenu popup;
		private MyTreeNode2 contextNode;
		private System.Windows.Forms.TreeView contextTree;

		private System.Windows.Forms.MenuItem MIStartHandler;
		private System.Windows.Forms.MenuItem MIStopHandler;
		private System.Windows.Forms.MenuItem MINoChange;
		private System.Windows.Forms.MenuItem MIEditHandler;


		System.EventHandler StartHandlerListener;
		System.EventHandler StopHandlerListener;
		System.EventHandler NoChangeListener;
		System.EventHandler EditHandlerListener;

		private System.Windows.Forms.ImageList statusImageList;
		private System.Windows.Forms.Label handlersLabel;
		private System.Windows.Forms.ToolTip handlersListToolTip;
		private System.Windows.Forms.CheckBox stopRunningHandlersCheckBox;
		private System.Windows.Forms.Button editButton;
		private MyFileTreeView theTree;
		private MyFileTreeView.FileSelectedEventHandler theFileTreeHandler;
		private MyFileTreeView.FolderSelectedEventHandler theFolderTreeHandler;
		private System.Windows.Forms.RadioButton startRadioButton;
		private System.Windows.Forms.RadioButton stopRadioButton;
		private System.Windows.Forms.RadioButton noChangeRadioButton;
		private System.Windows.Forms.GroupBox radioGroupBox;
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// The watcher is disposed too, so it stops raising events once the control is gone.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
				if(watcher != null)
				{
					watcher.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GenericHandlerAction));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioGroupBox = new System.Windows.Forms.GroupBox();
			this.noChangeRadioButton = new System.Windows.Forms.RadioButton();
			this.stopRadioButton = new System.Windows.Forms.RadioButton();
			this.startRadioButton = new System.Windows.Forms.RadioButton();
			this.editButton = new System.Windows.Forms.Button();
			this.stopRunningHandlersCheckBox = new System.Windows.Forms.CheckBox();
			this.theTree = new MyFileTreeView();
			this.popup = new System.Windows.Forms.ContextMenu();
			this.handlersLabel = new System.Windows.Forms.Label();
			this.statusImageList = new System.Windows.Forms.ImageList(this.components);
			this.handlersListToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.contentPanel.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.radioGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			resources.ApplyResources(this.contentPanel, "contentPanel");
			this.contentPanel.Controls.Add(this.groupBox1);
			this.contentPanel.DockPadding.All = 8;
			this.contentPanel.Name = "contentPanel";
			// 
			// bottomPanel
			// 
			resources.ApplyResources(this.bottomPanel, "bottomPanel");
			this.bottomPanel.DockPadding.Bottom = 8;
			this.bottomPanel.DockPadding.Left = 8;
			this.bottomPanel.DockPadding.Right = 8;
			this.bottomPanel.Name = "bottomPanel";
			// 
			// testButton
			// 
			resources.ApplyResources(this.testButton, "testButton");
			this.testButton.Name = "testButton";
			// 
			// OKButton
			// 
			resources.ApplyResources(this.OKButton, "OKButton");
			this.OKButton.Name = "OKButton";
			// 
			// theCancelButton
			// 
			resources.ApplyResources(this.theCancelButton, "theCancelButton");
			this.theCancelButton.Name = "theCancelButton";
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this.radioGroupBox);
			this.groupBox1.Controls.Add(this.editButton);
			this.groupBox1.Controls.Add(this.stopRunningHandlersCheckBox);
			this.groupBox1.Controls.Add(this.theTree);
			this.groupBox1.Controls.Add(this.handlersLabel);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			this.handlersListToolTip.SetToolTip(this.groupBox1, resources.GetString("groupBox1.ToolTip"));
			// 
			// radioGroupBox
			// 
			resources.ApplyResources(this.radioGroupBox, "radioGroupBox");
			this.radioGroupBox.Controls.Add(this.noChangeRadioButton);
			this.radioGroupBox.Controls.Add(this.stopRadioButton);
			this.radioGroupBox.Controls.Add(this.startRadioButton);
			this.radioGroupBox.Name = "radioGroupBox";
			this.radioGroupBox.TabStop = false;
			this.handlersListToolTip.SetToolTip(this.radioGroupBox, resources.GetString("radioGroupBox.ToolTip"));
			// 
			// noChangeRadioButton
			// 
			resources.ApplyResources(this.noChangeRadioButton, "noChangeRadioButton");
			this.noChangeRadioButton.Name = "noChangeRadioButton";
			this.handlersListToolTip.SetToolTip(this.noChangeRadioButton, resources.GetString("noChangeRadioButton.ToolTip"));
			this.noChangeRadioButton.CheckedChanged += new System.EventHandler(this.noChangeRadioButton_CheckedChanged);
			// 
			// stopRadioButton
			// 
			resources.ApplyResources(this.stopRadioButton, "stopRadioButton");
			this.stopRadioButton.Name = "stopRadioButton";
			this.handlersListToolTip.SetToolTip(this.stopRadioButton, resources.GetString("stopRadioButton.ToolTip"));
			this.stopRadioButton.CheckedChanged += new System.EventHandler(this.stopRadioButton_CheckedChanged);
			// 
			// startRadioButton
			// 
			resources.ApplyResources(this.startRadioButton, "startRadioButton");
			this.startRadioButton.Name = "startRadioButton";
			this.handlersListToolTip.SetToolTip(this.startRadioButton, resources.GetString("startRadioButton.ToolTip"));
			this.startRadioButton.CheckedChanged += new System.EventHandler(this.startRadioButton_CheckedChanged);
			// 
			// editButton
			// 
			resources.ApplyResources(this.editButton, "editButton");
			this.editButton.BackColor = System.Drawing.SystemColors.Control;
			this.editButton.Name = "editButton";
			this.handlersListToolTip.SetToolTip(this.editButton, resources.GetString("editButton.ToolTip"));
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// stopRunningHandlersCheckBox
			// 
			resources.ApplyResources(this.stopRunningHandlersCheckBox, "stopRunningHandlersCheckBox");
			this.stopRunningHandlersCheckBox.Name = "stopRunningHandlersCheckBox";
			this.handlersListToolTip.SetToolTip(this.stopRunningHandlersCheckBox, resources.GetString("stopRunningHandlersCheckBox.ToolTip"));
			// 
			// theTree
			// 
			resources.ApplyResources(this.theTree, "theTree");
			this.theTree.ContextMenu = this.popup;
			this.theTree.HideSelection = false;
			this.theTree.MustTranslate = false;
			this.theTree.Name = "theTree";
			this.theTree.ShowHiddenNodes = true;
			this.handlersListToolTip.SetToolTip(this.theTree, resources.GetString("theTree.ToolTip"));
			this.theTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
			// 
			// popup
			// 
			this.popup.RightToLeft = (System.Windows.Forms.RightToLeft)resources.GetObject("popup.RightToLeft");
			this.popup.Popup += new System.EventHandler(this.OnPopup);
			// 
			// handlersLabel
			// 
			resources.ApplyResources(this.handlersLabel, "handlersLabel");
			this.handlersLabel.Name = "handlersLabel";
			this.handlersListToolTip.SetToolTip(this.handlersLabel, resources.GetString("handlersLabel.ToolTip"));
			// 
			// statusImageList
			// 
			resources.ApplyResources(this.statusImageList, "statusImageList");
			this.statusImageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// GenericHandlerAction
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "GenericHandlerAction";
			this.handlersListToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.contentPanel.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.radioGroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		public override bool isEventType()
		{
			return false;
		}

//		ATTRIBUTES GENERIC HANDLERS

		// Handler list format:
		// stopOtherHandlers;{path;1|0}
		public override void UnPackAttributes(String attributes)
		{
			// A null string is read as empty. The checkbox is cleared first, so input with no
			// first token leaves it unchecked; node states not named in the string are not reset.
			if(attributes == null)
			{
				attributes = "";
			}
			stopRunningHandlersCheckBox.Checked = false;
			SupportClass.Tokenizer parser = new SupportClass.Tokenizer(attributes, ";");

			int noOfStopOtherHandlers = 0;
			if(parser.HasMoreTokens())
			{
				// int.Parse throws FormatException when the first token is not a number; any value
				// other than 1 leaves the checkbox unchecked.
				noOfStopOtherHandlers = int.Parse(parser.NextToken());
			}
			else
			{
				return;
			}
			if(noOfStopOtherHandlers == 1)
			{
				stopRunningHandlersCheckBox.Checked = true;
			}

			String path = "";
			int startOrStop = 1;
			while(parser.HasMoreTokens())
			{
				path = parser.NextToken();
				if(path.Length <= 0)
					break;

				// Everything from the last '.' on is dropped before the lookup, so a path with no
				// '.' makes Substring(0, -1) throw. A round trip through getAttributes finds the
				// node only when that dropped part is exactly the appended handler extension.
				theTree.setSelectedNodeFromPath(path.Substring(0, path.LastIndexOf(".")));
				// A path with no following state token ends parsing.
				if(!parser.HasMoreTokens())
				{
					break;
				}
				// 1 means start and any other number means stop; when the tree has no selected
				// node after the lookup, the pair is skipped.
				startOrStop = int.Parse(parser.NextToken());
				if(theTree.SelectedNode != null)
				{
					if(startOrStop == 1)
					{
						theTree.SelectedNode.ImageIndex = startIndex;
					}
					else
					{
						theTree.SelectedNode.ImageIndex = stopIndex;
					}
					theTree.SelectedNode.SelectedImageIndex = theTree.SelectedNode.ImageIndex;
				}
			}
			// The selection served only as a cursor for the lookups, so it is cleared afterwards.
			theTree.SelectedNode = null;
		}
		
		public override void setAttributes()
		{
			// Snapshot that onCancel later feeds back to UnPackAttributes to restore these states.
			theCancelAttributes = getAttributes();
		}
		
		public override string getAttributes()
		{
			// Example: checkbox unchecked, files A and B started and C stopped gives
			// '0;A<ext>;1;B<ext>;1;C<ext>;0', where <ext> is the handler extension and A, B, C are
			// the nodes' FullPath values.
			string attributes = "0";
			if(stopRunningHandlersCheckBox.Checked)
			{
				attributes = "1";
			}
			string nodesToStart = getNodesWithImageIndex(startIndex, theTree.Nodes, ";", Params.GENERIC_HANDLER_EXTENSION + ";1");
			if(nodesToStart.Length > 0)
			{
				attributes += ";" + nodesToStart;
			}
			// When stopping all others is checked, stopped nodes are left out of the string.
			if(!stopRunningHandlersCheckBox.Checked)
			{
				nodesToStart = getNodesWithImageIndex(stopIndex, theTree.Nodes, ";", Params.GENERIC_HANDLER_EXTENSION + ";0");
				if(nodesToStart.Length > 0)
				{
					attributes += ";" + nodesToStart;
				}
			}
			return attributes;

		}

		/// <summary>
		/// Walks folders recursively and appends one HandlerType for each file node whose
		/// ImageIndex equals index, with state ON when start is true and OFF otherwise; folder
		/// nodes themselves are never written.
		/// </summary>
		private void writeHandlers(Zalrevel.ScenarioFileLib.HandlerResponseType response, int index, TreeNodeCollection nodes, bool start)
		{
			foreach (MyTreeNode2 node in nodes)
			{
				if (node.IsFolder)
				{
					// Recursively travel the nodes in the folder
					writeHandlers(response, index, node.Nodes, start);
				}
				else
				{
					if (node.ImageIndex == index)
					{
						Zalrevel.ScenarioFileLib.HandlerType handler = new Zalrevel.ScenarioFileLib.HandlerType();
						response.HandlerCol.Add(handler);
						handler.Name = Unified.GetHandlerName(node.FullPath);
						handler.NewState = start ? Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.ON : Zalrevel.ScenarioFileLib.Enumerations.OnOffEnum.OFF;
					}
				}
			}
		}

		public override void writeToUnifiedFormat(Zalrevel.ScenarioFileLib.ResponseGroupType responseGroup)
		{
            // Existing Responses and HandlerResponse objects are reused, so these handlers are
            // appended to any already in HandlerCol; StopAllOther is only ever set to true here.
            if (responseGroup.Responses == null)
            {
                responseGroup.Responses = new Zalrevel.ScenarioFileLib.ResponsesType();
            }
            if (responseGroup.Responses.HandlerResponse == null)
            {
                responseGroup.Responses.HandlerResponse = new Zalrevel.ScenarioFileLib.HandlerResponseType();
            }
			Zalrevel.ScenarioFileLib.HandlerResponseType response = responseGroup.Responses.HandlerResponse;

			if(stopRunningHandlersCheckBox.Checked)
			{
				response.StopAllOther = true;
			}
			writeHandlers(response, startIndex, theTree.Nodes, true);

			// Stopped nodes are skipped when stop-all-others is on, the same rule getAttributes
			// follows.
			if(!stopRunningHandlersCheckBox.Checked)
			{
				writeHandlers(response, stopIndex, theTree.Nodes, false);
			}
		}
		
		public override string getAssociatedCode()
		{
			return "";
		}
		
		public override string getIdentification()
		{
			// Builds a display text: the title, then one 'path: start text' entry per started
			// file, then either the stop-running text or the stopped entries, all joined by '§'
			// plus two spaces. With nothing chosen the result is empty, because the title is added
			// only when something follows it.
			string startHandlers = getNodesWithImageIndex(startIndex, theTree.Nodes, "§" + "  ", ": " + Params.resTranslate("handlerStartText"));
			if(stopRunningHandlersCheckBox.Checked)
			{
				if(startHandlers.Length > 0)
					startHandlers += "§" + "  ";
				startHandlers += Params.resTranslate("stopRunningHandlersText");
			}
			else
			{
				string stopHandlers = getNodesWithImageIndex(stopIndex, theTree.Nodes, "§" + "  ", ": " + Params.resTranslate("handlerStopText"));
				if(stopHandlers.Length > 0)
				{
					if(startHandlers.Length > 0)
						startHandlers += "§" + "  ";
					startHandlers += stopHandlers;
				}
			}
			if(startHandlers.Length > 0)
			{
				startHandlers = Params.resTranslate("genericHandlerActionToolText") + "§" + "  " + startHandlers;
			}
			return startHandlers;
		}
		
		protected override void onCancel()
		{
			UnPackAttributes(theCancelAttributes);
		}

		public override void onExit()
		{
			string attributes = getAttributes();
			if (attributes == null || attributes.Equals("") || attributes.Equals(" "))
			{
				this.fireCancel();
				return;
			}
			// Attributes containing non-ASCII characters, e.g. from file names, are rejected with
			// a message and the step is cancelled instead of reaching base.onExit.
			if (!Params.isAscii(attributes))
			{
				MessageBox.Show(Params.resTranslate("ErrorNonAscii"));
				this.fireCancel();
				return;
			}
			base.onExit();
		}
		
		/// <summary>
		/// Queues 'oldPath;1' for start or 'oldPath;0' for stop, the same pair format that
		/// UnPackAttributes reads.
		/// </summary>
		public void addOldHandler(String oldPath, bool startHandler)
		{
			if(startHandler)
			{
				this.oldHandlers.Add(oldPath + ";" + "1");
			}
			else
			{
				this.oldHandlers.Add(oldPath + ";" + "0");
			}
		}

		public string getConvertedOldHandlers()
		{
			// Prefixes '0' for stop-others off and clears the queue, so each entry is returned
			// once; e.g. addOldHandler("a", true) then addOldHandler("b", false) gives
			// '0;a;1;b;0', and an empty queue gives '0'.
			String oldOnes = "0";
			foreach(String oldPath in this.oldHandlers)
			{
				oldOnes += ";" + oldPath;
			}
			this.oldHandlers.Clear();
			return oldOnes;
		}
		
		/// <summary>
		/// Recursively collects file nodes at the given ImageIndex as FullPath + after, putting
		/// before only between non-empty pieces; e.g. started files X and Y inside folder F, with
		/// before ';' and after '&lt;ext&gt;;1', give 'F\X&lt;ext&gt;;1;F\Y&lt;ext&gt;;1'.
		/// </summary>
		private string getNodesWithImageIndex(int index, TreeNodeCollection nodes, string before, string after)
		{
			string nodesString = "";
			string tmpString;
			foreach (MyTreeNode2 node in nodes)
			{
				if (node.IsFolder)
				{
					// Traverse the folder
					tmpString = getNodesWithImageIndex(index, node.Nodes, before, after);
					if(tmpString.Length > 0)
					{
						if(nodesString.Length > 0)
							nodesString += before;
						nodesString += tmpString;
					}
				}
				else
				{
					if (node.ImageIndex == index)
					{
						if(nodesString.Length > 0)
							nodesString += before;
						nodesString += node.FullPath + after;
					}
				}
			}
			return nodesString;
		}


		private void treeView_StartHandler(object sender, System.EventArgs e)
		{
			// Acts on contextNode, the node last pressed or selected, which is null after a press
			// on empty space.
			if(this.contextNode != null)
			{
				this.contextNode.ImageIndex = startIndex;
				this.contextNode.SelectedImageIndex = this.contextNode.ImageIndex;
			}
			// The radio buttons are updated only when the pressed node is the selected one;
			// checking the button re-enters here through its CheckedChanged handler, which finds
			// it already checked, so no further event follows.
			if(!this.otherNodeSelectedForContextMenu)
				startRadioButton.Checked = true;
		}
		
		/// <summary>
		/// Same steps as treeView_StartHandler, called from OnSelectedFromTree without event
		/// arguments.
		/// </summary>
		private void SetHandlerToStartedWhenSelected()
		{
			if(this.contextNode != null)
			{
				this.contextNode.ImageIndex = startIndex;
				this.contextNode.SelectedImageIndex = this.contextNode.ImageIndex;
			}
			if(!this.otherNodeSelectedForContextMenu)
				startRadioButton.Checked = true;
		}

		
		
		private void treeView_StopHandler(object sender, System.EventArgs e)
		{
			if(this.contextNode != null)
			{
				this.contextNode.ImageIndex = stopIndex;
				this.contextNode.SelectedImageIndex = this.contextNode.ImageIndex;
			}
			if(!this.otherNodeSelectedForContextMenu)
				stopRadioButton.Checked = true;
		}

		private void treeView_NoChange(object sender, System.EventArgs e)
		{
			if(this.contextNode != null)
			{
				this.contextNode.ImageIndex = noChangeIndex;
				this.contextNode.SelectedImageIndex = this.contextNode.ImageIndex;
			}
			if(!this.otherNodeSelectedForContextMenu)
				noChangeRadioButton.Checked = true;
		}
		private void treeView_EditHandler(object sender, System.EventArgs e)
		{
			// Passes the file's path with the handler extension appended, or an empty string when
			// contextNode is null.
			if(this.contextNode != null)
			{
				Win32.startHandler(this.contextNode.FullPath + Params.GENERIC_HANDLER_EXTENSION);
			}
			else
			{
				Win32.startHandler("");
			}
		}


		private void OnPopup(object sender, System.EventArgs e)
		{
			// Everything starts disabled, so a press on a folder or on empty space leaves the
			// whole menu greyed out. For a file, Edit and the two states it is not in are enabled;
			// e.g. a started file offers Stop and No change.
			MIStartHandler.Enabled = false;
			MIStopHandler.Enabled = false;
			MINoChange.Enabled = false;
			MIEditHandler.Enabled = false;

			if(this.contextNode != null && !this.contextNode.IsFolder)
			{
				MIEditHandler.Enabled = true;
				switch(this.contextNode.ImageIndex)
				{
					case noChangeIndex:
						MIStartHandler.Enabled = true;
						MIStopHandler.Enabled = true;
						break;

					case startIndex:
						MIStopHandler.Enabled = true;
						MINoChange.Enabled = true;
						break;

					case stopIndex:
						MIStartHandler.Enabled = true;
						MINoChange.Enabled = true;
						break;
				}
			}
		}
		
		private void TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(!(sender is TreeView))
				return;

			this.contextTree = (TreeView)sender;
			// GetNodeAt returns null over empty space, which clears contextNode.
			this.contextNode = (MyTreeNode2)this.contextTree.GetNodeAt(e.X, e.Y);
			this.otherNodeSelectedForContextMenu = (this.contextNode != (MyTreeNode2)theTree.SelectedNode);
		}

		private void editButton_Click(object sender, System.EventArgs e)
		{
			// Edits contextNode, the node last pressed or selected, which is not necessarily
			// SelectedNode.
			this.treeView_EditHandler(sender, e);
		}

		private void startRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			// Only the button becoming checked acts; the button being unchecked also raises
			// CheckedChanged and is ignored.
			if(startRadioButton.Checked)
				this.treeView_StartHandler(sender, e);
		}

		private void stopRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{			
			if(stopRadioButton.Checked)
				this.treeView_StopHandler(sender, e);
		}

		private void noChangeRadioButton_CheckedChanged(object sender, System.EventArgs e)
		{
			if(noChangeRadioButton.Checked)
				this.treeView_NoChange(sender, e);
		}

		private void OnChanged(object source, System.IO.FileSystemEventArgs e)
		{
			// Saves the states as an attribute string, rebuilds the tree from disk and re-applies
			// the string, so files still at the same path keep their state across the reload.
			string attr = getAttributes();
			this.populateTree();
			this.UnPackAttributes(attr);
		}

		private void OnRenamed(object source, System.IO.RenamedEventArgs e)
		{
			// Same reload as OnChanged, wired to the rename event's separate signature.
			string attr = this.getAttributes();
			this.populateTree();
			this.UnPackAttributes(attr);
		}
		
	}
}
