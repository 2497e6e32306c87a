/*
 * Shows three editable trees of menu folders and events (ABC, miscellaneous and medication), lets
 * the user rearrange them, and writes them back to per-session XML menu files in the temp folder.
 * On opening, each menu file is passed through TreeViewUtils.addUserEventsToXMLTree together with
 * the scenario's user events and then loaded into its tree. Popup-menu items, hot keys, label
 * editing and drag-and-drop all change the trees in place. The shared fields contextTree and
 * contextNode, set on mouse-down and focus, tell each action which tree and node to work on. After
 * each change, checkHideOnAllLevels recomputes the hidden flag of the affected folders; Save
 * writes the trees back, and the WYSIWYG toggle previews only the visible nodes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Xsl;

namespace SimMan
{
	/// <summary>
	/// Dialog for editing the ABC, miscellaneous and medication event menus.
	/// </summary>
	public class MedicationDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox ABCGroup;
		private System.Windows.Forms.GroupBox MiscGroup;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private SimMan.TreeViewWithPaint ABCTree;
		private SimMan.TreeViewWithPaint MiscTree;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Button theCancelButton;
		private System.Windows.Forms.Button helpButton;
		private System.Windows.Forms.ImageList treeImages;
		/// <summary>
		/// Owning editor; it supplies the scenario name for the title bar and the UserEvents list
		/// that checkUsedInScenario matches against, so items in use cannot be deleted, renamed or
		/// moved.
		/// </summary>
		private ScenEdit MainApp;

		private System.Windows.Forms.GroupBox MedicationGroup;
		private SimMan.TreeViewWithPaint MedicTree;
		private System.Windows.Forms.ContextMenu popup;
		/// <summary>
		/// Node that a drag started from this dialog is carrying; it is null when no local drag is
		/// running. OnDragDrop sets it for the length of a drop that came from elsewhere, and
		/// OnTreePaint paints only while it is set.
		/// </summary>
		private MyTreeNode2 draggedItem = null;
		/// <summary>
		/// Set by OnItemDrag when the dragged node is a system event, which limits the allowed
		/// effects to Copy, or to None for a folder.
		/// </summary>
		private bool dragItemIsSystemEvent = false;
		/// <summary>
		/// Modifier state kept up to date both by the tree key handlers and by OnDragOver from the
		/// drag key state; Ctrl selects Copy in OnDragEnter and OnDragOver.
		/// </summary>
		private bool controlKeyIsPressed = false;
		private bool shiftKeyIsPressed = false;

		/// <summary>
		/// Node under the pointer at the last mouse-down, or null if empty space was clicked; every
		/// popup and hot-key action uses it first and falls back to the tree's SelectedNode.
		/// </summary>
		MyTreeNode2 contextNode = null;
		/// <summary>
		/// Tree that received the last mouse-down or focus; each action returns early while it is
		/// null.
		/// </summary>
		TreeView contextTree;

		MenuItem MIAddFolder;
		MenuItem MIAddEvent;
		MenuItem MIHide;
		MenuItem MIHideAll;
		MenuItem MIHideAllInFolder;
		MenuItem MIUnhide;
		MenuItem MIUnhideAll;
		MenuItem MIUnhideAllInFolder;
		MenuItem MIDelete;
		MenuItem MIRename;
		MenuItem MISort;
		MenuItem MILoadMenu;
		MenuItem MIRestoreDefault;
		
		private EventHandler AddFolderListener;
		private EventHandler AddEventListener;
		private EventHandler HideListener;
		private EventHandler HideAllListener;
		private EventHandler HideAllInFolderListener;
		private EventHandler UnhideListener;
		private EventHandler UnhideAllListener;
		private EventHandler UnhideAllInFolderListener;
		private EventHandler DeleteListener;
		private EventHandler RenameListener;
		private EventHandler SortListener;
		private EventHandler LoadMenuListener;
		private EventHandler RestoreDefaultListener;

		/// <summary>
		/// Point where OnTreePaint draws the insertion line; X = -1 asks the next paint to erase
		/// the line, and Y = -1 turns painting off.
		/// </summary>
		private Point insertBetweenPos = new Point(0,0);
		/// <summary>
		/// Flag shared by the add handlers that forces the new node to the root level; it is
		/// cleared as soon as a root insert uses it and again by Sort.
		/// </summary>
		private bool newRoot = false;
		/// <summary>
		/// Time of the last rejected label edit; treeView_AfterLabelEdit ignores edits made within
		/// 500 ms of it, so a reopened editor cannot loop through message boxes.
		/// </summary>
		private DateTime latestAfterLabelEditCall = DateTime.Now;
        private string systemEventsText = "";
		/// <summary>
		/// Folder that the Load Menu file dialog opens in; it is filled lazily from the ABC menu
		/// path and then follows the last file picked.
		/// </summary>
		private string loadMenuInitialFolder = "";

		private System.Windows.Forms.GroupBox DrugDoseGroupBox;
		private System.Windows.Forms.NumericUpDown UpperBoundUpDown;
		private System.Windows.Forms.Label UpperBoundLimit;
		private System.Windows.Forms.Label unitLabel;
		private System.Windows.Forms.TextBox unitTextBox;
		private System.Windows.Forms.CheckBox doseCheckBox;
		private System.Windows.Forms.Button doseSetButton;
		private System.Windows.Forms.Label drugLabel;
		private System.Windows.Forms.Label stepLabel;
		private System.Windows.Forms.ComboBox stepComboBox;
		private Hashtable buttonTable = new Hashtable ();
		private ToolTip toolTip1;
		private System.Windows.Forms.Button SaveAsDefaultButton;
		private Button wysiwygButton;
		private ToolTip toolTip2;
		private Button LoadDefaultMenuButton;
		/// <summary>
		/// Set by OnDragDrop when a drop only reorders items inside the source folder; OnItemDrag
		/// reads it afterwards to allow removing the source even when it is used in the scenario.
		/// </summary>
		private bool moveWithinSameFolder;
		/// <summary>
		/// True while the WYSIWYG preview is showing; the trees then hold stripped copies and the
		/// Insert/Delete hot keys are ignored.
		/// </summary>
		private bool wysiwygView;
		/// <summary>
		/// Characters refused in node names by treeView_AfterLabelEdit; the message lists them from
		/// this array, so adding a character here is enough.
		/// </summary>
		char[] illegalCharInEventName = { ';' };

		/// <summary>
		/// InitializeComponent has to run first because InitializeCustomComponents and the layout
		/// code below use the designer-created controls.
		/// </summary>
		public MedicationDialog(ScenEdit _ref)
		{
			MainApp = _ref;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			InitializeCustomComponents();

			InitializeEventHandling();

			// Replaces the designer icon with the main editor's icon from the ScenEdit resources.
			System.Resources.ResourceManager res = new System.Resources.ResourceManager(typeof(ScenEdit));
			this.Icon = (System.Drawing.Icon)res.GetObject("$this.Icon");

			Text = Text + "  [" + MainApp.ScenarioName + "]";

			// Shrinks the form so that the hidden drug-dose group (designed at Y = 542) falls
			// outside it, and the buttons move up beneath the trees.
			this.Height = 596;

			DrugDoseGroupBox.Enabled = false;
			DrugDoseGroupBox.Visible = false;

			// With the designer layout ABCGroup spans Y 8 to 528, so every bottom button is placed
			// at Y = 538.
			int buttonsMargin = ABCGroup.Bottom + 10;
			OKButton.Top = buttonsMargin;
			theCancelButton.Top = buttonsMargin;
			helpButton.Top = buttonsMargin;
			SaveAsDefaultButton.Top = buttonsMargin;
			this.LoadDefaultMenuButton.Top = buttonsMargin;
			wysiwygButton.Top = buttonsMargin;
		}

		/// <summary>
		/// Register treeview paint events
		/// </summary>
		private void InitializeEventHandling()
		{
			// OnTreePaint draws the drag insertion line and the dotted outline on top of each
			// tree's own drawing.
			ABCTree.Paint += new System.Windows.Forms.PaintEventHandler(OnTreePaint);
			MiscTree.Paint += new System.Windows.Forms.PaintEventHandler(OnTreePaint);
			MedicTree.Paint += new System.Windows.Forms.PaintEventHandler(OnTreePaint);
		}

		/// <summary>
		/// Builds the images, localized texts and popup menu, then prepares and loads the three
		/// trees; it relies on the controls from InitializeComponent and on MainApp already being
		/// set.
		/// </summary>
		private void InitializeCustomComponents()
		{
			treeImages = new ImageList();
			// A single image list is shared by all three trees, so the image indexes in the menu
			// files mean the same thing in each tree.
			treeImages.ImageStream = (ImageListStreamer)Params.resImages("menuTreeImageListStream");
			ABCTree.ImageList = treeImages;
			MiscTree.ImageList = treeImages;
			MedicTree.ImageList = treeImages;

			// Init menu and eventhandlers
			AddFolderListener = new System.EventHandler(treeView_AddFolder);
			// Listeners are kept in fields so that each popup MenuItem below is created with its
			// handler.
			AddEventListener = new System.EventHandler(treeView_AddEvent);
			HideListener = new System.EventHandler(treeView_Hide);
			HideAllListener = new System.EventHandler(treeView_HideAll);
			HideAllInFolderListener = new System.EventHandler(treeView_HideAllInFolder);
			UnhideListener = new System.EventHandler(treeView_Unhide);
			UnhideAllListener = new System.EventHandler(treeView_UnhideAll);
			UnhideAllInFolderListener = new System.EventHandler(treeView_UnhideAllInFolder);
			DeleteListener = new System.EventHandler(treeView_Delete);
			RenameListener = new System.EventHandler(treeView_Rename);
			SortListener = new System.EventHandler(treeView_Sort);
			LoadMenuListener = new System.EventHandler(treeView_LoadMenu);
			RestoreDefaultListener = new System.EventHandler(treeView_RestoreDefault);

			// Language support
			this.Text = SimMan.midero_common_scenario_files.myResources.editMenuTitle;
			// Overwrites the designer placeholder texts with localized strings from the shared
			// resources.
			this.ABCGroup.Text = SimMan.midero_common_scenario_files.myResources.titleABCGroupText;
			this.MiscGroup.Text = SimMan.midero_common_scenario_files.myResources.titleMiscellaneousGroupText;
			this.MedicationGroup.Text = SimMan.midero_common_scenario_files.myResources.titleMedicationGroupText;
			this.wysiwygButton.Text = SimMan.midero_common_scenario_files.myResources.WYSIWYGViewButton;
			this.SaveAsDefaultButton.Text = SimMan.midero_common_scenario_files.myResources.saveAsDefaultMenuButtonText;
			this.OKButton.Text = SimMan.midero_common_scenario_files.myResources.labelSaveText;
			this.theCancelButton.Text = SimMan.midero_common_scenario_files.myResources.labelCancelText;
			this.LoadDefaultMenuButton.Text = SimMan.midero_common_scenario_files.myResources.loadDefaultMenuButtonText;
			this.DrugDoseGroupBox.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogDrugDoseLabel;
			this.drugLabel.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogNoDrugSelected;
			this.doseCheckBox.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogDosesAvailable;
			this.stepLabel.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogStepForDose;
			this.UpperBoundLimit.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogDoseUpperBoundLimit;
			this.unitLabel.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogUnitToUse;
			this.doseSetButton.Text = SimMan.midero_common_scenario_files.myResources.MedicationDialogSetDoseButton;


			// popup items
			this.MIAddFolder = new MenuItem(SimMan.midero_common_scenario_files.myResources.AddFolderText, AddFolderListener);
			this.MIAddEvent = new MenuItem(SimMan.midero_common_scenario_files.myResources.AddEventText, AddEventListener);
			this.MIHide = new MenuItem(SimMan.midero_common_scenario_files.myResources.HideText, HideListener);
			this.MIHideAll = new MenuItem(SimMan.midero_common_scenario_files.myResources.HideAllText, HideAllListener);
			this.MIHideAllInFolder = new MenuItem(SimMan.midero_common_scenario_files.myResources.HideAllInFolderText, HideAllInFolderListener);
			this.MIUnhide = new MenuItem(SimMan.midero_common_scenario_files.myResources.UnhideText, UnhideListener);
			this.MIUnhideAll = new MenuItem(SimMan.midero_common_scenario_files.myResources.UnhideAllText, UnhideAllListener);
			this.MIUnhideAllInFolder = new MenuItem(SimMan.midero_common_scenario_files.myResources.UnhideAllInFolderText, UnhideAllInFolderListener);
			this.MIDelete = new MenuItem(SimMan.midero_common_scenario_files.myResources.DeleteText, DeleteListener);
			this.MIRename = new MenuItem(SimMan.midero_common_scenario_files.myResources.RenameText, RenameListener);
			this.MISort = new MenuItem(SimMan.midero_common_scenario_files.myResources.SortAlphaText, SortListener);
			this.MILoadMenu = new MenuItem(SimMan.midero_common_scenario_files.myResources.LoadMenuText, LoadMenuListener);
			this.MIRestoreDefault = new MenuItem(SimMan.midero_common_scenario_files.myResources.RestoreDefaultMenuText, RestoreDefaultListener);

			// The order of these Add calls is the order of the items in the right-click menu.
			this.popup.MenuItems.Add(this.MIAddFolder);
			this.popup.MenuItems.Add(this.MIAddEvent);
			this.popup.MenuItems.Add(this.MIHide);
			this.popup.MenuItems.Add(this.MIHideAll);
			this.popup.MenuItems.Add(this.MIHideAllInFolder);
			this.popup.MenuItems.Add(this.MIUnhide);
			this.popup.MenuItems.Add(this.MIUnhideAll);
			this.popup.MenuItems.Add(this.MIUnhideAllInFolder);
			this.popup.MenuItems.Add(this.MIDelete);
			this.popup.MenuItems.Add(this.MIRename);
			this.popup.MenuItems.Add(this.MISort);
			this.popup.MenuItems.Add(this.MILoadMenu);
			this.popup.MenuItems.Add(this.MIRestoreDefault);
			// InitializeComponent also attaches OnPopup, so it runs twice per opening; it only
			// sets Enabled flags, so the outcome is the same.
			popup.Popup += new EventHandler(OnPopup);

			
			this.systemEventsText = Params.resTranslate("systemEvents");
            // the new event menu
            this.MainApp.updateUserEvents();
            ArrayList userEvents = this.MainApp.UserEvents;
            TreeViewUtils treeViewUtils = new TreeViewUtils();
            // One temp number is shared by the three menu files, so one session's ABC, misc and
            // medic files get the same prefix.
            string tempNumber = Params.GetTempNumber();
            
            // Passed as false to every addUserEventsToXMLTree call in this dialog.
            bool isExternalHandler = false;

			/* ABC */
			try
			{
				// On first opening in a session no temp file exists yet: a name is assigned and
				// the source is the user's saved menu if present, otherwise the shipped default.
				// On later openings the temp file is both read and rewritten in place.
				if (Params.loadedABCMenuFile.Equals(""))
				{
					Params.loadedABCMenuFile = tempNumber + "abc.xml";

					if (System.IO.File.Exists(Params.MENU_FILE_ABC_FULLPATH))
					{
						treeViewUtils.addUserEventsToXMLTree (userEvents, Params.MENU_FILE_ABC_FULLPATH, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType, isExternalHandler);
					}
					else
					{
						treeViewUtils.addUserEventsToXMLTree (userEvents, Params.MENU_FILE_ABC_DEFAULT_FULLPATH, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType, isExternalHandler);
					}
				}
				else
				{
					treeViewUtils.addUserEventsToXMLTree (userEvents, Params.GetTempURL() + Params.loadedABCMenuFile, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType, isExternalHandler);
				}
			}
			catch (Exception e)
			{
				// A failure is only logged, and loadTree below still runs on the temp path, so the
				// dialog opens even when merging the user events fails.
				Params.log(DateTime.Now.ToString() + " (MedicationDialog.cs) InitializeCustomComponents(): The following error was caught when trying to add events to ABC menu file" + e.Message);
			}
			// Fills the tree from the temp copy, not from the source menu; the same applies to the
			// other two trees below.
			treeViewUtils.loadTree (ABCTree, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType);

			/* MISC */
			try
			{
				// Same first-opening/reopening choice as the ABC block, for the miscellaneous
				// menu.
				if (Params.loadedMiscMenuFile.Equals(""))
				{
					Params.loadedMiscMenuFile = tempNumber + "misc.xml";

					if (System.IO.File.Exists(Params.MENU_FILE_MISC_FULLPATH))
					{
						treeViewUtils.addUserEventsToXMLTree (userEvents, Params.MENU_FILE_MISC_FULLPATH, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType, isExternalHandler);
					}
					else
					{
						treeViewUtils.addUserEventsToXMLTree (userEvents, Params.MENU_FILE_MISC_DEFAULT_FULLPATH, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType, isExternalHandler);
					}
				}
				else
				{
					treeViewUtils.addUserEventsToXMLTree (userEvents, Params.GetTempURL() + Params.loadedMiscMenuFile, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType, isExternalHandler);
				}
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (MedicationDialog.cs) InitializeCustomComponents(): The following error was caught when trying to add events to MISC menu file" + e.Message);
			}
			treeViewUtils.loadTree (MiscTree, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType);

			/* MED */
			try
			{
				// Same first-opening/reopening choice as the ABC block, for the medication menu.
				if (Params.loadedMedicMenuFile.Equals(""))
				{
					Params.loadedMedicMenuFile = tempNumber + "medic.xml";

					if (System.IO.File.Exists(Params.MENU_FILE_MEDIC_FULLPATH))
					{
						treeViewUtils.addUserEventsToXMLTree (userEvents, Params.MENU_FILE_MEDIC_FULLPATH, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType, isExternalHandler);
					}
					else
					{
						treeViewUtils.addUserEventsToXMLTree (userEvents, Params.MENU_FILE_MEDIC_DEFAULT_FULLPATH, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType, isExternalHandler);
					}
				}
				else
				{
					treeViewUtils.addUserEventsToXMLTree (userEvents, Params.GetTempURL() + Params.loadedMedicMenuFile, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType, isExternalHandler);
				}
			}
			catch (Exception e)
			{
				Params.log(DateTime.Now.ToString() + " (MedicationDialog.cs) InitializeCustomComponents(): The following error was caught when trying to add events to MED menu file" + e.Message);
			}
			treeViewUtils.loadTree (MedicTree, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType);
		}

		#region handlers for the menu popup
		/// <summary>
		/// Adds a "new folder" node and starts in-place editing; where it goes depends on the
		/// clicked node: root level for empty space or a top-level event, beside a nested event, or
		/// inside a folder.
		/// </summary>
		void treeView_AddFolder(object sender, System.EventArgs e)
		{
			// This local hides the field of the same name; the field is read explicitly as
			// this.contextNode.
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;

			// A null field means the click was on empty space, so the folder goes to the root.
			if (this.contextNode == null) newRoot = true;
			contextNode  = this.contextNode;
			// Make sure we're not adding a folder to a system event
			if (contextNode != null && contextNode.IsSystemEvent) return;
			// A top-level event has no parent collection to add a sibling to, so the new folder
			// goes to the root instead.
			if (contextNode != null && !contextNode.IsFolder && contextNode.Parent == null) 
				newRoot = true;


			// Sorting is turned off so the new node stays at the position chosen below instead of
			// being re-sorted while it is edited.
			contextTree.Sorted = false;
			MyTreeNode2 newNode = null;
			if (contextNode == null || newRoot) 
			{
				newRoot = false;
				MyTreeNode2 newFolder = new MyTreeNode2(Params.resTranslate("treeNewFolder"));
				newFolder.Tag = Params.resNoTranslate("treeNewFolder");
				// Inserting at the current root count appends the folder as the last root node.
				int y = contextTree.GetNodeCount(false);	// add as root folder
				contextTree.Nodes.Insert(y, newFolder);
				newFolder.EnsureVisible();
				// BeginEdit returns at once; the name the user types is checked later in
				// treeView_AfterLabelEdit, which also sets the Tag.
				newFolder.BeginEdit();
				newFolder.IsFolder = true;
                // A root folder has no parent, so the cast gives null and checkHideOnAllLevels
                // below does nothing.
                newNode = (MyTreeNode2)newFolder.Parent;
            }
            else if (!contextNode.IsFolder)
            {
                // Insert a new folder at the selected nodes level as a sibling of the selected node
                MyTreeNode2 newFolder = new MyTreeNode2(Params.resTranslate("treeNewFolder"));
                newFolder.Tag = Params.resNoTranslate("treeNewFolder");
                contextNode.Parent.Nodes.Add(newFolder);
                newFolder.EnsureVisible();
                newFolder.BeginEdit();
                newFolder.IsFolder = true;
                newNode = (MyTreeNode2)newFolder.Parent;
            }
            else
            {
                // Insert a new folder inside the selected folder
                MyTreeNode2 newFolder = new MyTreeNode2(Params.resTranslate("treeNewFolder"));
                newFolder.Tag = Params.resNoTranslate("treeNewFolder");
                if (this.contextNode == null)
                {
                    contextTree.Nodes.Add(newFolder);
                }
                else
                {
                    contextNode.Nodes.Add(newFolder);
                }
                newFolder.EnsureVisible();
                newFolder.BeginEdit();
                newFolder.IsFolder = true;
                newNode = (MyTreeNode2)newFolder.Parent;
            }
			// The new folder has no children, so its parent's hidden state is recomputed from its
			// children, starting at the parent and walking up to the root.
			checkHideOnAllLevels(newNode);
		}

		
		/// <summary>
		/// Adds a "new event" node and starts editing it; it follows the same placement rules as
		/// treeView_AddFolder, but it falls back to the selected node, so the Insert hot key also
		/// works.
		/// </summary>
		void treeView_AddEvent(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;
			// newRoot is set from the field before the SelectedNode fallback, so when no node was
			// clicked the event goes to the root even if a node is selected.
			if (this.contextNode == null) newRoot = true;

			if (this.contextNode != null) 
			{
				contextNode = this.contextNode;
			} 
			else 
			{
				contextNode = (MyTreeNode2)contextTree.SelectedNode;
			}

			if (contextNode == null) newRoot = true;
			// A top-level event has no parent to add a sibling to, so the new event goes to the
			// root.
			if (contextNode != null && !contextNode.IsFolder && contextNode.Parent == null) 
				newRoot = true;

			contextTree.Sorted = false;
			MyTreeNode2 newNode;
			if (contextNode == null || newRoot) 
			{
				newRoot = false;
				MyTreeNode2 newFolder = new MyTreeNode2(Params.resTranslate("treeNewEvent"));
				newFolder.Tag = Params.resNoTranslate("treeNewEvent");
				int y = contextTree.GetNodeCount(false);	// add as root folder
				contextTree.Nodes.Insert(y, newFolder);
				newFolder.EnsureVisible();
				newFolder.BeginEdit();
			} 
			else 
			{
				// Make sure we don't add a new event to a system event and dont
				// allow new event items to be added to system event folders.
				if (contextNode.IsSystemEvent) return;
				
					
				if (!contextNode.IsFolder) 
				{
					MyTreeNode2 newFolder = new MyTreeNode2(Params.resTranslate("treeNewEvent"));
					newFolder.Tag = Params.resNoTranslate("treeNewEvent");
					// For an event, the new event becomes its sibling in the same folder.
					contextNode.Parent.Nodes.Add(newFolder);
					newFolder.EnsureVisible();
					newFolder.BeginEdit();
				} 
				else 
				{
					MyTreeNode2 newFolder = new MyTreeNode2(Params.resTranslate("treeNewEvent"));
					newFolder.Tag = Params.resNoTranslate("treeNewEvent");
					contextNode.Nodes.Add(newFolder);
					// The folder is shown again because it now holds a visible new event.
					contextNode.IsHidden = false;
					newFolder.EnsureVisible();
					newFolder.BeginEdit();
				}
			}

			// The walk starts at the clicked node's parent; after adding into a folder that folder
			// was just unhidden, and its own parent is recomputed from there.
			newNode = contextNode != null ? (MyTreeNode2)contextNode.Parent : null;
			checkHideOnAllLevels(newNode);
		}

		
		/// <summary>
		/// Marks the clicked or selected node as hidden and then recomputes the hidden state of the
		/// folders above it.
		/// </summary>
		void treeView_Hide(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;
			if (this.contextNode == null) 
			{
				contextNode = (MyTreeNode2) contextTree.SelectedNode;
			} 
			else 
			{
				contextNode = this.contextNode;
			}

			// System events keep their hidden state; an already hidden node is left as it is.
			if (contextNode != null && !contextNode.IsHidden && !contextNode.IsSystemEvent) 
			{
				contextNode.IsHidden = true;
			}

			MyTreeNode2 newNode = (MyTreeNode2)contextNode.Parent;
			checkHideOnAllLevels(newNode);
		}


		/// <summary>
		/// Hides every non-system node in the whole tree; folders holding system events are hidden
		/// as well, because only the system nodes themselves are skipped.
		/// </summary>
		void treeView_HideAll(object sender, System.EventArgs e)
		{
			if (contextTree == null) return;
			TreeNodeCollection nodes = contextTree.Nodes;

			hideAll(nodes);
		}


		/// <summary>
		/// Hides the folder itself (unless it is a system node) and everything below it, then
		/// updates the ancestors.
		/// </summary>
		void treeView_HideAllInFolder(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;
			if (this.contextNode == null) 
			{
				contextNode = (MyTreeNode2)contextTree.SelectedNode;
			} 
			else 
			{
				contextNode = this.contextNode;
			}
			
			if ( (!contextNode.IsSystemEvent) )
			{
				contextNode.IsHidden = true;
			}

			TreeNodeCollection nodes = contextNode.Nodes;
			hideAll(nodes);

			MyTreeNode2 newNode = (MyTreeNode2)contextNode.Parent;
			checkHideOnAllLevels(newNode);
		}


		/// <summary>
		/// Unhides a single node and then updates its ancestors, so a folder that was hidden only
		/// because all its children were hidden becomes visible again.
		/// </summary>
		void treeView_Unhide(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;
			if (this.contextNode == null) 
			{
				contextNode = (MyTreeNode2)contextTree.SelectedNode;
			} 
			else 
			{
				contextNode = this.contextNode;
			}

			if (contextNode != null && contextNode.IsHidden && !contextNode.IsSystemEvent) 
			{
				contextNode.IsHidden = false;
			}

			MyTreeNode2 newNode = (MyTreeNode2)contextNode.Parent;
			checkHideOnAllLevels(newNode);
		}


		/// <summary>
		/// Clears the hidden flag on every non-system node of the whole tree; system nodes keep
		/// their state.
		/// </summary>
		void treeView_UnhideAll(object sender, System.EventArgs e)
		{
			if (contextTree == null) return;
			TreeNodeCollection nodes = contextTree.Nodes;
			unhideAll(nodes);
		}


		/// <summary>
		/// Unhides the folder (unless it is a system node) and its whole subtree, then updates its
		/// ancestors.
		/// </summary>
		void treeView_UnhideAllInFolder(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;

			if (this.contextNode == null) 
			{
				contextNode = (MyTreeNode2)contextTree.SelectedNode;
			} 
			else 
			{
				contextNode = this.contextNode;
			}

			if (!contextNode.IsSystemEvent) 
			{
				contextNode.IsHidden = false;
			}
			TreeNodeCollection nodes = contextNode.Nodes;
			unhideAll(nodes);

			MyTreeNode2 newNode = (MyTreeNode2)contextNode.Parent;
			checkHideOnAllLevels(newNode);
		}


		/// <summary>
		/// Deletes the clicked or selected node after asking for confirmation, unless it or
		/// anything below it is used in the current scenario.
		/// </summary>
		void treeView_Delete(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;

			// Keeps the node highlighted while a message box has the focus; the setting is
			// restored at the end.
			contextTree.HideSelection = false;
			if (this.contextNode != null) 
			{
				contextNode = this.contextNode;
				contextTree.SelectedNode = contextNode;	// just in case we are handling a right mouse click without a left mouse click first
			} 
			else 
			{
				contextNode = (MyTreeNode2)contextTree.SelectedNode;
			}
			
			if (contextNode == null) return;

			// Folders and events get different confirmation questions, but either answer only sets
			// this flag.
			bool delete = false;

            if (contextNode.IsFolder)
            {
                string caption = Params.resTranslate("confirmDeleteItem");
                if (MessageBox.Show(Params.resTranslate("deleteFolderQuestion"),caption,MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    delete = true;
                }
            }
            else
            {
				string caption = Params.resTranslate("confirmDeleteItem");
                string e2s = Params.resTranslate("deleteEventQuestion");
				if (MessageBox.Show(this, e2s, caption,MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    delete = true;
                }
            }

			// The scenario check runs after the question, so it overrides a Yes: an item whose
			// subtree holds a used event is never removed.
			if( checkUsedInScenario (contextTree, contextNode) )
			{
				delete = false;
				string caption = Params.resTranslate("Delete Item");
				MessageBox.Show(Params.resTranslate("Cannot delete item.\nThe item contains an event that is beeing used in the current scenario."), caption, MessageBoxButtons.OK);
			}
 
			if (delete) 
			{
				// Make sure to update the nodes new containing folders "hide" if all their child nodes are hidden
				MyTreeNode2 newNode = (MyTreeNode2)contextNode.Parent;

				contextNode.Remove();

				// If the removed node was a folder's last visible child, the folder now counts as
				// hidden (and an emptied folder always does), and this goes on up to the root.
				checkHideOnAllLevels(newNode);
				// The field is cleared so later actions do not work on the removed node.
				this.contextNode = null;
			}
			contextTree.HideSelection = true;
		}


		/// <summary>
		/// Recursive: system nodes are skipped but still descended into, so normal nodes inside
		/// system folders are unhidden too.
		/// </summary>
		private void unhideAll(TreeNodeCollection nodes) 
		{
			foreach(MyTreeNode2 next in nodes) 
			{
				if (!next.IsSystemEvent) 
				{
					next.IsHidden = false;
				}
				
				unhideAll(next.Nodes);
			}
		}

		/// <summary>
		/// Mirror of unhideAll: hides every non-system node at any depth.
		/// </summary>
		private void hideAll(TreeNodeCollection nodes) 
		{
			foreach(MyTreeNode2 next in nodes) 
			{
				if (!next.IsSystemEvent) 
				{
					next.IsHidden = true;
				}
				
				hideAll(next.Nodes);
			}
		}


		/// <summary>
		/// Looks only at direct children. An empty collection gives true, so a folder without
		/// children counts as hidden. Example: children [hidden, visible] give false.
		/// </summary>
		private bool allHidden(TreeNodeCollection nodes) 
		{
			bool hiddenState = true;

			foreach(MyTreeNode2 next in nodes) 
			{
				if (!next.IsHidden)
				{
					hiddenState = false;
				}
			}
			return hiddenState;
		}


		/// <summary>
		/// Walks from the given node up to the root, setting each node's IsHidden to whether all
		/// its direct children are hidden. Example: hiding the last visible event in folder B
		/// inside A hides B, and A is then hidden only if all of A's other children are hidden too.
		/// A null start does nothing.
		/// </summary>
		private void checkHideOnAllLevels(MyTreeNode2 nextparent) 
		{
			bool update = true;

			if (nextparent == null)
			{
				update = false;
			}

			TreeNodeCollection nodes = null;

			while (update)
			{
				nodes = nextparent.Nodes;

				if (nodes == null) break;

				if (allHidden(nodes)) 
				{
					nextparent.IsHidden = true;
				} 
				else 
				{
					nextparent.IsHidden = false;
				}

				nextparent = (MyTreeNode2)nextparent.Parent;

				if (nextparent == null) break;
			}
		}


        /// <summary>
        /// Replaces the right-clicked tree with a menu XML file chosen by the user; the result is
        /// only written to the temp file when Save is pressed.
        /// </summary>
        void treeView_LoadMenu(object sender, System.EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            if (contextTree == null) return;

            // The file filter offers the tree's usual file name first, then any XML file.
            if (contextTree == ABCTree)
            {
                fileDialog.Title = Params.resTranslate("LoadABCEventMenuText");
                fileDialog.Filter = Params.resTranslate("ABC event menu") + " (abc.xml)|abc.xml|" + Params.resTranslate("All menu files") + " (*.xml)|*.xml";
            }
            else if (contextTree == MiscTree)
            {
                fileDialog.Title = Params.resTranslate("LoadMiscEventMenuText");
                fileDialog.Filter = Params.resTranslate("Miscellaneous event menu") + " (misc.xml)|misc.xml|" + Params.resTranslate("All menu files") + " (*.xml)|*.xml";
            }
            else if (contextTree == MedicTree)
            {
                fileDialog.Title = Params.resTranslate("LoadMedicEventMenuText");
                fileDialog.Filter = Params.resTranslate("Medication event menu") + " (medic.xml)|medic.xml|" + Params.resTranslate("All menu files") + " (*.xml)|*.xml";
            }

			// The directory part of the ABC menu path, including the trailing separator, is used:
			// for "dir\abc.xml" this gives "dir\".
			if(loadMenuInitialFolder == "")
				loadMenuInitialFolder = Params.MENU_FILE_ABC_FULLPATH.Substring (0, Params.MENU_FILE_ABC_FULLPATH.LastIndexOf (Path.DirectorySeparatorChar) + 1);
			fileDialog.InitialDirectory = loadMenuInitialFolder;
            fileDialog.RestoreDirectory = true;
			
            DialogResult result  = fileDialog.ShowDialog();

            if (DialogResult.OK == result)
            {
                string menuToLoad = fileDialog.FileName;
				// The folder of the picked file is remembered, so the next Load Menu starts there.
				loadMenuInitialFolder = menuToLoad.Substring (0, menuToLoad.LastIndexOf (Path.DirectorySeparatorChar) + 1);

                if(!File.Exists(menuToLoad)) return;

                string caption = Params.resTranslate("replaceMenu");
                string question = Params.resTranslate("loadMenuQuestion");
                if (MessageBox.Show(this,question,caption,MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    TreeViewUtils tu = new TreeViewUtils();
                    // The tree is emptied before loadTree fills it from the chosen file.
                    contextTree.Nodes.Clear();
                    if (contextTree == ABCTree)
                    {
						tu.loadTree(ABCTree, menuToLoad, TreeViewUtils.ABCMenuType);
                    }
                    else if (contextTree == MiscTree)
                    {
						tu.loadTree(MiscTree, menuToLoad, TreeViewUtils.MiscMenuType);
                    }
                    else if (contextTree == MedicTree)
                    {
						tu.loadTree(MedicTree, menuToLoad, TreeViewUtils.MedicMenuType);
                    }
                    contextTree.Invalidate();
                }
            }
        }


		/// <summary>
		/// Starts in-place editing of the clicked or selected node, unless it or a descendant is an
		/// event used in the current scenario, because renaming would change the path that the
		/// scenario matches on.
		/// </summary>
		void treeView_Rename(object sender, System.EventArgs e)
		{
			MyTreeNode2 contextNode = null;
			if (contextTree == null) return;
			if (this.contextNode!= null) 
			{
				contextNode = this.contextNode;
			} 
			else 
			{
				contextNode = (MyTreeNode2)contextTree.SelectedNode;
			}

			if (contextNode != null) 
			{
				if( checkUsedInScenario (contextTree, contextNode) )
				{
					string caption = Params.resTranslate("Rename Item");
					MessageBox.Show(Params.resTranslate("Cannot rename item.\nThe item contains an event that is beeing used in the current scenario."), caption, MessageBoxButtons.OK);
				}
				else
				{
					contextNode.BeginEdit();
				}
			}
		}


		/// <summary>
		/// Checks a finished label edit: names with illegal characters, empty names and names that
		/// a sibling already has are refused, and the editor opens again. An accepted name is also
		/// copied into Tag.
		/// </summary>
		void treeView_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			if (contextTree == null) return;
			// Each refused edit reopens the editor and stamps the time, so an edit ending within
			// 500 ms of a refusal is cancelled and reopened without checks or another message.
			if ((DateTime.Now - latestAfterLabelEditCall) < TimeSpan.FromMilliseconds(500)) 
			{
				// stop any infinite loops caused by messageboxes popping up constantly while changing nodes/items in treeViews
				e.CancelEdit = true;
				e.Node.BeginEdit();
				return;
			}
			string nodeName = "";
			int	nodeNameLength = 0;
			TreeNodeCollection nodes = null;
			// Names are compared against the edited node's siblings: its parent's children, or the
			// selected node's siblings, or the root nodes.
			if (e.Node.Parent != null) 
			{
				nodes = e.Node.Parent.Nodes;
			} 
			else if(contextTree.SelectedNode != null && contextTree.SelectedNode.Parent != null) 
			{
				nodes = contextTree.SelectedNode.Parent.Nodes;
			} 
			else 
			{
				nodes = contextTree.Nodes;
			}

			if (nodes == null) return;

			// fetch the name
			if (e.Label == null) 
			{
				nodeName = e.Node.Text;
				nodeNameLength = e.Node.Text.Length;
			} 
			else
			{
				nodeName = e.Label;
				nodeNameLength = e.Label.Length;
			}

			// make sure name is not empty
			if (nodeName != null) 
			{
				if (nodeNameLength > 0) 
				{
					// First check if name has illegal characters
					if ( nodeName.IndexOfAny(illegalCharInEventName) >= 0 ) 
					{
						// Builds a quoted, comma-separated list of the illegal characters: for the
						// single ';' it goes '"' then '";,' and, after removing the last comma and
						// adding a quote, gives '";"'.
						string illegalCharString = "\"";
						foreach (char ch in illegalCharInEventName)
						illegalCharString += ch.ToString() + ",";
						illegalCharString = illegalCharString.Remove(illegalCharString.LastIndexOf(','),1) + "\"";

						// then complain and cancel
						e.CancelEdit = true;
						MessageBox.Show(this, Params.resTranslate("illegalChar") + "\r\n\r\n" + Params.resTranslate("Name") + ": " + nodeName + "\r\n" + Params.resTranslate("Illegal character(s)") + ": " + illegalCharString,
							Params.resTranslate("Error"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

						e.Node.BeginEdit();
						latestAfterLabelEditCall = DateTime.Now;
						return;
					}

					foreach (MyTreeNode2 next in nodes) 
					{
						// if two names match and the node is not the node we're dealing with...
						if (!next.IsSystemEvent && next != e.Node && next.Text == nodeName) 
						{
							string caption = Params.resTranslate("nameError");
							string msg = Params.resTranslate("nameExistsMessage");
							// The localized text stores line breaks as a literal backslash
							// followed by n; they are turned into real newlines here.
							msg = msg.Replace("\\n", Environment.NewLine);
							e.CancelEdit = true;
							MessageBox.Show(this, msg, caption);

							e.Node.BeginEdit();
							latestAfterLabelEditCall = DateTime.Now;
							return;
						}
					}
				} 
				else 
				{
					// cancel empty label
					string caption = Params.resTranslate("nameError");
					string msg = Params.resTranslate("blankNameMessage");
					msg = msg.Replace("\\n", Environment.NewLine);
					e.CancelEdit = true;
					MessageBox.Show(this, msg, caption);

					e.Node.BeginEdit();
					latestAfterLabelEditCall = DateTime.Now;
					return;
				}
				// we must update the nodes tag as well - otherwise saving the menu tree will use the old text instead!
				e.Node.Tag = nodeName;
			}
		}


		/// <summary>
		/// Sorts the whole tree alphabetically at every level once and then leaves Sorted off, so
		/// nodes added later stay where they are inserted.
		/// </summary>
		void treeView_Sort(object sender, System.EventArgs e)
		{
			newRoot = false;
			if (contextTree == null) return;

			contextTree.Sorted = false;		// this probably doesn't do anything the first time
			contextTree.Sorted = true;		// sort it
			contextTree.Sorted = false;		// but we're going to use our own methods for inserting new nodes, so might as well start out unsorted
		}


		/// <summary>
		/// Reloads the right-clicked tree from its temp menu file, which the constructor passed to
		/// addUserEventsToXMLTree and OnOKExit saves to; edits made since then are lost.
		/// </summary>
		void treeView_RestoreDefault(object sender, System.EventArgs e)
		{
			if (contextTree == null) return;
			contextTree.HideSelection = false;
			string caption = Params.resTranslate("restoreDefault");
			string question = Params.resTranslate("replaceMenuQuestion");
			if (MessageBox.Show(this,question,caption,MessageBoxButtons.YesNo) == DialogResult.Yes) 
			{
				TreeViewUtils tu = new TreeViewUtils();
				contextTree.Nodes.Clear();
				if (contextTree == ABCTree) 
				{
					tu.loadTree(ABCTree, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType);
				} 
				else if (contextTree == MiscTree) 
				{
					tu.loadTree(MiscTree, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType);
				} 
				else if (contextTree == MedicTree) 
				{
					tu.loadTree(MedicTree, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType);
				}
				contextTree.Invalidate();
			}
			contextTree.HideSelection = true;
		}
		#endregion

		/// <summary>
		/// Sets which popup items are enabled for the node under the last mouse-down: everything is
		/// enabled first, then narrowed for empty space, folder or event, and system nodes. Load
		/// Menu is always left enabled.
		/// </summary>
		void OnPopup(object sender, EventArgs e)
		{
			MIAddFolder.Enabled = true;
			MIAddEvent.Enabled = true;
			MIHide.Enabled = true;
			MIHideAll.Enabled = true;
			MIHideAllInFolder.Enabled = true;
			MIUnhide.Enabled = true;
			MIUnhideAll.Enabled = true;
			MIUnhideAllInFolder.Enabled = true;
			MIDelete.Enabled = true;
			MIRename.Enabled = true;
			MISort.Enabled = true;
			MIRestoreDefault.Enabled = true;

			// Empty space: only tree-wide actions and adding at the root make sense.
			if (contextNode == null) 
			{
				MIAddFolder.Enabled = true;
				MIAddEvent.Enabled = true;
				MIHide.Enabled = false;
				MIHideAll.Enabled = true;
				MIHideAllInFolder.Enabled = false;
				MIUnhide.Enabled = false;
				MIUnhideAll.Enabled = true;
				MIUnhideAllInFolder.Enabled = false;
				MIDelete.Enabled = false;
				MIRename.Enabled = false;
				MISort.Enabled = true;
				MIRestoreDefault.Enabled = true;
				return;
			}

			// A node counts as a folder here only if it has children, so an empty folder gets the
			// event items.
			if (contextNode.FirstNode != null) 
			{
				// folder
				MIHideAllInFolder.Enabled = true;
				MIUnhideAllInFolder.Enabled = true;
				MIHide.Enabled = false;
				MIUnhide.Enabled = false;
			} 
			else 
			{
				// event
				MIHideAllInFolder.Enabled = false;
				MIUnhideAllInFolder.Enabled = false;
				if (contextNode.IsHidden) 
				{
					MIHide.Enabled = false;
					MIUnhide.Enabled = true;
				} 
				else 
				{
					MIUnhide.Enabled = false;
					MIHide.Enabled = true;
				}
			}

			// On system nodes only Sort, Restore Default and Load Menu are left enabled.
			if (contextNode.IsSystemEvent) 
			{
				MIAddFolder.Enabled = false;
				MIAddEvent.Enabled = false;
				MIHide.Enabled = false;
				MIHideAll.Enabled = false;
				MIHideAllInFolder.Enabled = false;
				MIUnhide.Enabled = false;
				MIUnhideAll.Enabled = false;
				MIUnhideAllInFolder.Enabled = false;
				MIDelete.Enabled = false;
				MIRename.Enabled = false;
				MISort.Enabled = true;
				MIRestoreDefault.Enabled = true;
			}
		}

		/// <summary>
		/// Lets the owning editor save the trees and close the dialog the same way as the Save
		/// button.
		/// </summary>
		public void saveAndClose() 
		{
			OnOKExit(null, null);
		}

		//////////////////////////////////////////////////////////////////////////
		// Drag n' Drop functionality, so that the treenodes can be drag'n'dropped
		// AND move drugs/medication up/down
		/////////////////////////////////////////////////////////////////////////
		#region Drag'n'Drop operations

		private void OnItemDrag(object sender, ItemDragEventArgs e) 
		{
			// Starts a left-button drag of the node under the last mouse-down. The node travels as
			// XML, so any tree can rebuild it. After DoDragDrop returns Move, the source node is
			// removed, unless it would leave a used event's folder.
			dragItemIsSystemEvent = false;
			draggedItem = null;
			if (e.Button == MouseButtons.Left)
			{
				TreeView tree = (TreeView)sender;
				MyTreeNode2 next = null;

				// The node comes from the preceding mouse-down, or from the selection, not from
				// the event's item.
				if (contextNode == null) 
				{
					next = (MyTreeNode2)contextTree.SelectedNode;
				} 
				else 
				{
					next = contextNode;
				}

				if (next.IsSystemEvent) 
				{
					dragItemIsSystemEvent = true;
				}
				draggedItem = next;
				// The ID is the handle of the tree's grandparent (the form, through the group
				// box). All three trees share it, so OnDragOver sees a drag between them as a
				// move, and only a node from another window as a copy.
				draggedItem.setSenderID(tree.Parent.Parent.Handle.ToString());

				DataObject d = new DataObject();
				// The XML description is the format that OnDragOver and OnDragDrop read back with
				// loadFromXml.
				d.SetData(typeof(MyTreeNode2), draggedItem.GetXmlDescription());
                // check if the dropping node is an event and if so, set the data format in order
                // to inform a scenario instance (inside JavaRunner process) which event should be fired
                if (draggedItem.IsFolder == false)
                {
					string nodeText = draggedItem.Text;
					if ( (Object)tree == MedicTree)
					{
						nodeText = TreeViewUtils.MedicMenuType + nodeText;
					}
					else if ( (Object)tree == ABCTree)
					{
						nodeText = TreeViewUtils.ABCMenuType + nodeText;
					}
					else if ( (Object)tree == MiscTree)
					{
						nodeText = TreeViewUtils.MiscMenuType + nodeText;
					}
                    d.SetData(typeof(string), nodeText);
                }
                DragDropEffects allHolder = DragDropEffects.All;
				System.Console.WriteLine("All");
				// A system event may only be copied, and a system folder cannot be dropped
				// anywhere.
				if (dragItemIsSystemEvent) 
				{
					if (draggedItem.IsFolder) 
					{
						allHolder = DragDropEffects.None;
					} 
					else 
					{
						allHolder = DragDropEffects.Copy;
					}
				}

                // DoDragDrop blocks until the drop or cancel; the handlers of the target tree run
                // during this call and insert a copy of the node.
                DragDropEffects dde = tree.DoDragDrop(d, allHolder);

				// The drop has already inserted a copy of the node, so a move is completed by
				// removing the original.
				if (dde == DragDropEffects.Move) 
				{
					bool deleteDraggedItem = true;

					if (draggedItem != null)
					{
						// A used event may be reordered within its folder but not moved out of it;
						// in that case the original is kept, so the drop acts as a copy.
						if( checkUsedInScenario (tree, draggedItem) 
							&& !moveWithinSameFolder)
						{
							deleteDraggedItem = false;
							string caption = Params.resTranslate("Move Item");
							MessageBox.Show(Params.resTranslate("Could not move item to another folder.\nThe item contains an event that is beeing used in the current scenario.\nThe item was copied instead."), caption, MessageBoxButtons.OK);
						}
						// The parent is read before Remove, so the old folder's hidden state can
						// be recomputed afterwards.
						MyTreeNode2 newNode = (MyTreeNode2)draggedItem.Parent;

						if(deleteDraggedItem)
							draggedItem.Remove();
						draggedItem = null;
						checkHideOnAllLevels(newNode);
					}
				}
				draggedItem = null;
			}
		}

		/// <summary>
		/// Depth-first: returns true if the node or any descendant matches an entry in
		/// MainApp.UserEvents, where the key is the tree's menu type followed by the node's
		/// FullPath.
		/// </summary>
		bool checkUsedInScenario(TreeView selectedTree, MyTreeNode2 node )
		{
			string caption;

			if( node.Nodes != null )
			{
				foreach(MyTreeNode2 next in node.Nodes)
				{
					if(checkUsedInScenario(selectedTree, next) == true)
						return true;
				}
			}

			// FullPath joins the node's ancestors' texts with the tree's path separator; the
			// menu-type prefix keeps nodes with equal paths in different trees apart.
			caption = node.FullPath;
			if ( (Object)selectedTree == MedicTree)
			{
				caption = TreeViewUtils.MedicMenuType + caption;
			}
			else if ( (Object)selectedTree == ABCTree)
			{
				caption = TreeViewUtils.ABCMenuType + caption;
			}
			else if ( (Object)selectedTree == MiscTree)
			{
				caption = TreeViewUtils.MiscMenuType + caption;
			}
				
			foreach( string strings in this.MainApp.UserEvents)
			{
				if (strings.Equals( caption ))
				{
					return true;
				}
			}

			return false;
		}

        /// <summary>
        /// Called when an item is dropped onto a treeview control.
        /// </summary>
        private void OnDragDrop(object sender, DragEventArgs e) 
        {
            // Handles a drop: it always inserts a new node built from the dragged XML at the
            // computed position, and when this is a move the source is later removed by
            // OnItemDrag.
            TreeView tree = (TreeView)sender;
            Point dropPoint = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            MyTreeNode2 dropNode = (MyTreeNode2)tree.GetNodeAt(dropPoint);
            // Reset on every drop; OnItemDrag reads it after DoDragDrop returns.
            moveWithinSameFolder = false;

            // decide which datatype this item is of
			bool foundNewDraggedItem = false;
            if (e.Data.GetDataPresent(typeof(MyTreeNode2))) 
            {
                // Writes the available drag formats to the console.
                System.Console.WriteLine("Available data formats through drag n drop:");
                System.Console.WriteLine("-------------------------------------------");
                foreach (string f in e.Data.GetFormats())
                {
                    System.Console.WriteLine(f);
                }
                System.Console.WriteLine();
                // decode the item
                string nodeDescription = (string)e.Data.GetData(typeof(MyTreeNode2));
				if (nodeDescription != null) 
				{
					MyTreeNode2 drag = new MyTreeNode2();
					drag.loadFromXml(nodeDescription);
                    
					// if dragging to another treeview and that tree didn't have a node being dragged in its class, give it one now
                    if (draggedItem == null)
                    {
                        draggedItem = drag;
                        foundNewDraggedItem = true;
                    }
                    
					// if it's inside the same treeview we have to check if it's a leagal move.
					if (dropNode != null) 
					{
						// isOwnSubFolder checks whether draggedItem is an ancestor of dropNode;
						// dropping a folder into its own subtree would put the folder inside
						// itself.
						if ((draggedItem.IsFolder && isOwnSubFolder(dropNode, draggedItem)))
						{
							System.Console.WriteLine("Disallowed Drag & Drop operation: Can't move node into itself.");
							e.Effect = DragDropEffects.None;

							// Cancel and reset the little arrow and un-selecting the dropnode.
							insertBetweenPos.X = -1;

							tree.Invalidate(true);
							return;
						}

						MyTreeNode2 nodeParent = (MyTreeNode2)dropNode.Parent;
						// Nothing may be dropped onto a system node or among the children of a
						// system folder.
						if ( (nodeParent != null && nodeParent.IsSystemEvent)
							|| 	dropNode.IsSystemEvent)
						{
							System.Console.WriteLine("Disallowed Drag & Drop operation: Can't move items into system folder.");
							e.Effect = DragDropEffects.None;

							// Cancel and reset the little arrow and un-selecting the dropnode.
							insertBetweenPos.X = -1;

							tree.Invalidate(true);
							return;
						}

						int newIndex = 0;
						TreeNodeCollection collection = null;
						// The vertical position within the target row decides the result: before
						// it, after it, or (for folders only) into it.
						InsertPosition ip = getInsertPosition(dropNode, dropPoint.Y);
						switch (ip) 
						{
							case InsertPosition.INSERT_BEFORE:
								newIndex = dropNode.Index;
								break;
							case InsertPosition.INSERT_AFTER:
								newIndex = dropNode.Index + 1;
								break;
							case InsertPosition.INSERT_IN:
									// Dropping a folder into itself is refused here, because
									// isOwnSubFolder only looks at strict ancestors.
									if (dropNode == draggedItem) 
									{
										System.Console.WriteLine("Disallowed Drag & Drop operation: Can't move node onto itself.");
										e.Effect = DragDropEffects.None;

										// Cancel and reset the little arrow and un-selecting the dropnode.
										insertBetweenPos.X = -1;
										insertBetweenPos.Y = -1;

										tree.Invalidate(true);
										return;
									}
									collection = dropNode.Nodes;
								break;
						}

						// Before/after drops go into the target's sibling list, which is the root
						// collection for a top-level target.
						if (collection == null) 
						{
							if (dropNode.Parent == null) 
							{
								collection = tree.Nodes;
							} 
							else 
							{
								collection = dropNode.Parent.Nodes;
							}
						}

						bool checkDuplicates = false;
						// If the draggedItem != null and the winnode has another tv(menu) parrent
						// we know we should check for item duplicates
						if ((draggedItem.TreeView != dropNode.TreeView) || foundNewDraggedItem)
						{
                            checkDuplicates = true;
						}

                        // A pure reorder inside the same folder (or inside the root) is marked
                        // Move, and OnItemDrag may then remove even a used event from its old
                        // place.
                        if (dropNode.IsFolder && draggedItem.Parent == dropNode ||
                            !dropNode.IsFolder && draggedItem.Parent == dropNode.Parent ||
                            (ip != InsertPosition.INSERT_IN && draggedItem.Parent == null && dropNode.Parent == null) )
                        {
                            if (!checkDuplicates)
                            {
                                e.Effect = DragDropEffects.Move;
                               
                                moveWithinSameFolder = true;
                            }
                        }
                        // The name-clash check runs whenever the item goes into a different folder
                        // or a different tree; a same-folder reorder skips it because the name is
                        // already there.
                        if (foundNewDraggedItem || checkDuplicates || (ip == InsertPosition.INSERT_IN && draggedItem.Parent != dropNode)
                            || (ip != InsertPosition.INSERT_IN && draggedItem.Parent != dropNode.Parent) ) 
						{
							// disallow adding another child with same name in same (new) folder
							if (foundNewDraggedItem) { draggedItem = null; }
							foreach (MyTreeNode2 next in collection) 
							{
								if (next.Text == drag.Text) 
								{
									MessageBox.Show(this, string.Format(Params.resTranslate("FolderAlreadyHasEvent"), next.Text), Params.resTranslate("nameError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
									e.Effect = DragDropEffects.None;

									// Cancel and reset the little arrow and un-selecting the dropnode.
									insertBetweenPos.X = -1;
									tree.Invalidate(true);
									return;
								}
							}
						}
						// The copy is inserted while the original is still present. Example: for
						// A, B, C with A dropped after C, newIndex = 3 gives A, B, C, A', and
						// OnItemDrag then removes A, leaving B, C, A'.
						collection.Insert(newIndex, drag);
					} 
					else 
					{
						// disallow adding another child with same name in same (new) folder
						if (foundNewDraggedItem) { draggedItem = null; }
						foreach (MyTreeNode2 next in tree.Nodes) 
						{
							if (next.Text == drag.Text) 
							{
								MessageBox.Show(this, string.Format(Params.resTranslate("FolderAlreadyHasEvent"), next.Text), Params.resTranslate("nameError"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
								e.Effect = DragDropEffects.None;

								// Cancel and reset the little arrow and un-selecting the dropnode.
								insertBetweenPos.X = -1;

								tree.Invalidate(true);
								return;
							}
						}

						int newIndex = tree.GetNodeCount(false);	// add as root node
						tree.Nodes.Insert(newIndex, drag);
						System.Console.WriteLine("Dropped node anyway");
					}

					drag.EnsureVisible();
					MyTreeNode2 newParent = (MyTreeNode2)drag.Parent;
					// The new parent's hidden state, and that of its ancestors, is recomputed,
					// because the inserted node may be hidden or visible.
					checkHideOnAllLevels(newParent);
				}
            }

            // Cancel and reset the little arrow and un-selecting the dropnode.
            insertBetweenPos.X = -1;
            tree.Invalidate(true);

			if (foundNewDraggedItem) { draggedItem = null; }
		}


		/// <summary>
		/// Returns true when parentFolder is a strict ancestor of subFolder, checked by walking up
		/// the parents; a root node or the node itself gives false.
		/// </summary>
		private bool isOwnSubFolder(MyTreeNode2 subFolder, MyTreeNode2 parentFolder) 
		{
			if (subFolder.Parent == null) 
			{
				return false;
			} 
			else if (subFolder.Parent == parentFolder) 
			{
				return true;
			}
			return isOwnSubFolder((MyTreeNode2)subFolder.Parent, parentFolder);
		}


		private void OnDragEnter(object sender, DragEventArgs e) 
        {
            // Sets the first effect shown when the pointer enters a tree: Copy while Ctrl is held,
            // Move otherwise. OnDragOver refines it on each move.
            if (controlKeyIsPressed) 
			{
                e.Effect = DragDropEffects.Copy;
            } 
			else 
			{
                e.Effect = DragDropEffects.Move;
            }
		}


        /// <summary>
        /// X = -1 makes the next paint erase the insertion line when the pointer leaves the tree.
        /// </summary>
        private void OnDragLeave(object sender, EventArgs e)
        {
            
            // Cancel and reset the little arrow and un-selecting the dropnode.
            insertBetweenPos.X = -1;
            
            ((TreeView)sender).Invalidate(true);
        }

        /// <summary>
        /// Called on every pointer move during a drag: it sets the effect, records where the
        /// insertion line goes, and highlights a folder target.
        /// </summary>
        private void OnDragOver(object sender, DragEventArgs e)
    	{
            // decide on the sender
            if(!(sender is TreeView))
            {
                return;
            }
            // decide in which treeview the pointer is
            Point p = new Point(e.X, e.Y);
            Point p1 = this.PointToClient(p);
            // Each tree's rectangle in form coordinates is its group box position plus its own
            // offset; only the tree under the pointer gets PaintLines, so stale lines in the other
            // trees stop being drawn.
            Rectangle r1 = new Rectangle(ABCTree.Parent.Bounds.X + ABCTree.Bounds.X, ABCTree.Parent.Bounds.Y + ABCTree.Bounds.Y, ABCTree.Width, ABCTree.Height);
            Rectangle r2 = new Rectangle(MiscTree.Parent.Bounds.X + MiscTree.Bounds.X, MiscTree.Parent.Bounds.Y + MiscTree.Bounds.Y, MiscTree.Width, MiscTree.Height);
            Rectangle r3 = new Rectangle(MedicTree.Parent.Bounds.X + MedicTree.Bounds.X, MedicTree.Parent.Bounds.Y + MedicTree.Bounds.Y, MedicTree.Width, MedicTree.Height);

			ABCTree.PaintLines = r1.Contains(p1);
            MiscTree.PaintLines = r2.Contains(p1);
			MedicTree.PaintLines = r3.Contains(p1);
            
            TreeViewWithPaint tree = (TreeViewWithPaint)sender;

            // Decode data format
            string nodeDescription = (string)e.Data.GetData(typeof(MyTreeNode2));
            MyTreeNode2 nextNode = new MyTreeNode2();
            if (nodeDescription != null) 
            {
                nextNode.loadFromXml(nodeDescription);
            }

            // Verify that the CTRL or SHIFT keys are pressed and set the effect accordingly
            if ((e.KeyState & 8) == 8) 
            {
                controlKeyIsPressed = true;
                shiftKeyIsPressed = false;
            } 
            else 
            {
                controlKeyIsPressed = false;
                if  ((e.KeyState & 4) == 4)  
                {
                    shiftKeyIsPressed = true;
                } 
                else 
                {
                    shiftKeyIsPressed = false;
                }
            }
            // if an dragitem moves INTO another treeview, then set the effect to COPY
            if (nextNode.getSenderID() != tree.Parent.Parent.Handle.ToString())
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.Move;
            }
            if (controlKeyIsPressed) 
            {
                e.Effect = DragDropEffects.Copy;
            } 
            else if (shiftKeyIsPressed) 
            {
                e.Effect = DragDropEffects.Move;
            }

            // Shows the arrow when dragging
            Point dragTargetPoint = new Point(e.X, e.Y);
            Point dragToPoint = tree.PointToClient(dragTargetPoint);
            MyTreeNode2 dropNode = (MyTreeNode2)tree.GetNodeAt(dragToPoint);

            // Mark as bad drop target by default
            MyTreeNode2 bdt = null;

            // Over empty space the line goes under the last visible node; for an empty tree it
            // stays at (0, 0).
            if (dropNode == null) 
            {
                insertBetweenPos.X = 0;
                insertBetweenPos.Y = 0;

                // Set position for the arrow painting to be at the last displayed node

                if (tree.Nodes.Count > 0) 
                {
                    insertBetweenPos.X = tree.Nodes[0].Bounds.Left;
					insertBetweenPos.Y = getLastDisplayedNode(tree).Bounds.Bottom;
                }
            } 
            else if (dropNode != draggedItem) 
            {
                switch (getInsertPosition(dropNode, dragToPoint.Y)) 
                {
                    case InsertPosition.INSERT_BEFORE:
                        insertBetweenPos.Y = dropNode.Bounds.Top;
                        insertBetweenPos.X = dropNode.Bounds.Left;
                        break;
                    case InsertPosition.INSERT_AFTER:
                        insertBetweenPos.Y = dropNode.Bounds.Bottom;
                        insertBetweenPos.X = dropNode.Bounds.Left;
                        break;
                    case InsertPosition.INSERT_IN:
                        // Select node
                        if (dropNode.IsFolder) 
                        {
                            // Only a folder can be a drop-into target, and it is shown by
                            // selecting it.
                            bdt = dropNode;
                        }
                        break;
                }
            }

            // The selection is null unless a folder is the target, and OnTreePaint draws the
            // insertion line only while nothing is selected.
            tree.SelectedNode = bdt;
            tree.Invalidate(true);
        }


		/// <summary>
		/// Returns the lowest node on screen: the last root node, then its last child as long as
		/// the node is expanded and has children. The tree must not be empty.
		/// </summary>
		TreeNode getLastDisplayedNode(TreeView _tree)
		{
			return getLastDisplayedNodeRecursive(_tree.Nodes[_tree.Nodes.Count-1]);
		}


		TreeNode getLastDisplayedNodeRecursive(TreeNode _node)
		{
			// Example: if the last root R is expanded and its last child F is collapsed, the
			// result is F, even when F has children.
			if(_node.Nodes.Count == 0 || !_node.IsExpanded)
				return _node;
			return getLastDisplayedNodeRecursive(_node.Nodes[_node.Nodes.Count-1]);
		}

		/// <summary>
		/// Paints drag feedback over a tree: the insertion line and a dotted outline around the
		/// dragged node. It draws only while a local drag is running, the tree has PaintLines, and
		/// Y is not -1.
		/// </summary>
		private void OnTreePaint(object sender, PaintEventArgs e)
		{
			TreeViewWithPaint PaintedTree = (TreeViewWithPaint)sender;

			if(!PaintedTree.PaintLines)
			{
				return;
			}
			
			if (draggedItem != null && insertBetweenPos.Y >= 0) 
			{
				Pen pen;
				float yInsert = insertBetweenPos.Y;
				// X < 0 means erase: the line is painted once in the background colour, then Y is
				// set to -1 so later paints skip it until OnDragOver sets a new position.
				if (insertBetweenPos.X < 0) 
				{
					pen = new Pen(PaintedTree.BackColor, 1);
					insertBetweenPos.X = 0;
					insertBetweenPos.Y = -1;
				} 
				else 
				{
					pen = new Pen(Color.Black, 1);
				}
				float xStart = insertBetweenPos.X;

				double Width = PaintedTree.Bounds.Width;
				float xEnd = (float)Width;

				// The line is drawn only when no folder is selected, because a selected folder
				// means the drop goes into it.
				if (PaintedTree.SelectedNode == null) 
				{
					e.Graphics.DrawLine(pen, xStart, yInsert, xEnd, yInsert);
				}

				// paint the selected node
				MyTreeNode2 selectedNode = (MyTreeNode2)PaintedTree.GetNodeAt(new Point(draggedItem.Bounds.Left+2, draggedItem.Bounds.Top+2));
				if (selectedNode == draggedItem) 
				{
					pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					e.Graphics.DrawRectangle(pen, draggedItem.Bounds);
				}
			}
		}


		/// <summary>
		/// Result of getInsertPosition; OUTSIDE means the y value is not within the node's row.
		/// </summary>
		private enum InsertPosition 
		{
			INSERT_BEFORE,
			INSERT_IN,
			INSERT_AFTER,
			OUTSIDE
		};

		/// <summary>
		/// Splits a row into quarters (pad). Example: Top 100, height 16 gives pad 4 and Bottom
		/// 116. For a folder, y in 105 to 111 gives INSERT_IN, as does y 112 to 116 when the folder
		/// is expanded. Otherwise y below 108 gives INSERT_BEFORE and the rest INSERT_AFTER; y
		/// outside 100 to 116 gives OUTSIDE.
		/// </summary>
		private InsertPosition getInsertPosition(MyTreeNode2 dropNode, int y) 
		{
			int pad = dropNode.Bounds.Height / 4;
			if (dropNode.Bounds.Top > y || dropNode.Bounds.Bottom < y) 
			{
				return InsertPosition.OUTSIDE;
			}

			if (dropNode.IsFolder) 
			{
				if ((dropNode.Bounds.Top + pad < y && dropNode.Bounds.Bottom - pad > y) ||                            
                     (dropNode.IsExpanded && dropNode.Bounds.Bottom - pad <= y)) 
				{
					return InsertPosition.INSERT_IN;
				}
			}

			if (dropNode.Bounds.Top + 2 * pad > y) 
			{
				return InsertPosition.INSERT_BEFORE;
			}
			return InsertPosition.INSERT_AFTER;
		}

		#endregion


		void TreeView_MouseDown(object sender, MouseEventArgs e)
		{
			if (!(sender is TreeView)) return;
			// Mouse-down in any tree sets both context fields before the popup opens or ItemDrag
			// fires; a click on empty space sets contextNode to null.
			contextTree = (TreeView)sender;
			contextNode = (MyTreeNode2)contextTree.GetNodeAt(e.X, e.Y);
		}

		void TreeView_OnFocus(object sender, EventArgs e) 
		{
			if (!(sender is TreeView)) return;
			// Focus changes only the tree, so hot keys act on it while contextNode keeps the last
			// clicked node.
			contextTree = (TreeView)sender;
		}

		void TreeView_KeyDown(object sender, KeyEventArgs e) 
		{
			// The preview trees are stripped copies, so editing hot keys are ignored while they
			// are shown.
			if(wysiwygView)
				return;

			// apply hot keys	
			EventArgs emptyEvent = null;
			// Insert adds an event and Delete removes the context node, through the same handlers
			// as the popup items.
			if (e.KeyCode == System.Windows.Forms.Keys.Insert) 
			{
				treeView_AddEvent(sender, emptyEvent);
			} 
			else if (e.KeyCode == System.Windows.Forms.Keys.Delete) 
			{
				treeView_Delete(sender, emptyEvent);
			} 
			else if (e.KeyCode == System.Windows.Forms.Keys.ControlKey) 
			{
				controlKeyIsPressed = true;
			} 
			else if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey) 
			{
				shiftKeyIsPressed = true;
			}
		}

		void TreeView_KeyUp(object sender, KeyEventArgs e) 
		{
			// Clears the modifier flags set in TreeView_KeyDown when the key is released.
			if (e.KeyCode == System.Windows.Forms.Keys.ControlKey) 
			{
				controlKeyIsPressed = false;
			} 
			else if (e.KeyCode == System.Windows.Forms.Keys.ShiftKey) 
			{
				shiftKeyIsPressed = false;
			}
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

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimMan.MedicationDialog));
            this.ABCGroup = new System.Windows.Forms.GroupBox();
            this.ABCTree = new SimMan.TreeViewWithPaint();
            this.popup = new System.Windows.Forms.ContextMenu();
            this.MiscGroup = new System.Windows.Forms.GroupBox();
            this.MiscTree = new SimMan.TreeViewWithPaint();
            this.OKButton = new System.Windows.Forms.Button();
            this.theCancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.MedicationGroup = new System.Windows.Forms.GroupBox();
            this.MedicTree = new SimMan.TreeViewWithPaint();
            this.DrugDoseGroupBox = new System.Windows.Forms.GroupBox();
            this.stepComboBox = new System.Windows.Forms.ComboBox();
            this.stepLabel = new System.Windows.Forms.Label();
            this.drugLabel = new System.Windows.Forms.Label();
            this.doseSetButton = new System.Windows.Forms.Button();
            this.doseCheckBox = new System.Windows.Forms.CheckBox();
            this.unitTextBox = new System.Windows.Forms.TextBox();
            this.unitLabel = new System.Windows.Forms.Label();
            this.UpperBoundLimit = new System.Windows.Forms.Label();
            this.UpperBoundUpDown = new System.Windows.Forms.NumericUpDown();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SaveAsDefaultButton = new System.Windows.Forms.Button();
            this.wysiwygButton = new System.Windows.Forms.Button();
            this.LoadDefaultMenuButton = new System.Windows.Forms.Button();
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.ABCGroup.SuspendLayout();
            this.MiscGroup.SuspendLayout();
            this.MedicationGroup.SuspendLayout();
            this.DrugDoseGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpperBoundUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // ABCGroup
            // 
            this.ABCGroup.Controls.Add(this.ABCTree);
            this.ABCGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ABCGroup.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ABCGroup.Location = new System.Drawing.Point(8, 8);
            this.ABCGroup.Name = "ABCGroup";
            this.ABCGroup.Size = new System.Drawing.Size(250, 520);
            this.ABCGroup.TabIndex = 0;
            this.ABCGroup.TabStop = false;
            this.ABCGroup.Text = "<ABC Action>";
            // 
            // ABCTree
            // 
            this.ABCTree.AllowDrop = true;
            this.ABCTree.ContextMenu = this.popup;
            this.ABCTree.LabelEdit = true;
            this.ABCTree.Location = new System.Drawing.Point(8, 24);
            this.ABCTree.Name = "ABCTree";
            this.ABCTree.Size = new System.Drawing.Size(232, 488);
            this.ABCTree.TabIndex = 0;
            this.ABCTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.ABCTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.ABCTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.ABCTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.ABCTree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.ABCTree.DragLeave += new System.EventHandler(this.OnDragLeave);
            this.ABCTree.Enter += new System.EventHandler(this.TreeView_OnFocus);
            this.ABCTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyDown);
            this.ABCTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyUp);
            this.ABCTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // popup
            // 
            this.popup.Popup += new System.EventHandler(this.OnPopup);
            // 
            // MiscGroup
            // 
            this.MiscGroup.Controls.Add(this.MiscTree);
            this.MiscGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MiscGroup.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MiscGroup.Location = new System.Drawing.Point(264, 8);
            this.MiscGroup.Name = "MiscGroup";
            this.MiscGroup.Size = new System.Drawing.Size(250, 520);
            this.MiscGroup.TabIndex = 1;
            this.MiscGroup.TabStop = false;
            this.MiscGroup.Text = "<Miscellaneous>";
            // 
            // MiscTree
            // 
            this.MiscTree.AllowDrop = true;
            this.MiscTree.ContextMenu = this.popup;
            this.MiscTree.LabelEdit = true;
            this.MiscTree.Location = new System.Drawing.Point(8, 24);
            this.MiscTree.Name = "MiscTree";
            this.MiscTree.Size = new System.Drawing.Size(232, 488);
            this.MiscTree.TabIndex = 1;
            this.MiscTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.MiscTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.MiscTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.MiscTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.MiscTree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.MiscTree.DragLeave += new System.EventHandler(this.OnDragLeave);
            this.MiscTree.Enter += new System.EventHandler(this.TreeView_OnFocus);
            this.MiscTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyDown);
            this.MiscTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyUp);
            this.MiscTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // OKButton
            // 
            this.OKButton.BackColor = System.Drawing.SystemColors.Control;
            this.OKButton.Location = new System.Drawing.Point(626, 690);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(64, 23);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "<Save>";
            this.OKButton.UseVisualStyleBackColor = false;
            this.OKButton.Click += new System.EventHandler(this.OnOKExit);
            // 
            // theCancelButton
            // 
            this.theCancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.theCancelButton.Location = new System.Drawing.Point(706, 690);
            this.theCancelButton.Name = "theCancelButton";
            this.theCancelButton.Size = new System.Drawing.Size(64, 23);
            this.theCancelButton.TabIndex = 7;
            this.theCancelButton.Text = "<Cancel>";
            this.theCancelButton.UseVisualStyleBackColor = false;
            this.theCancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // helpButton
            // 
            this.helpButton.BackColor = System.Drawing.SystemColors.Control;
            this.helpButton.Location = new System.Drawing.Point(546, 690);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(64, 23);
            this.helpButton.TabIndex = 8;
            this.helpButton.Text = "<Help>";
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Visible = false;
            this.helpButton.Click += new System.EventHandler(this.OnHelpClick);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(616, 408);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(144, 24);
            this.label1.TabIndex = 10;
            this.label1.Text = "Drop here to delete";
            this.label1.Visible = false;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(560, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(136, 128);
            this.label2.TabIndex = 11;
            this.label2.Text = "Configure your remote by dragging the items you want from the remote buttons. Assi" +
    "gn an item to a shift-field above the button";
            this.label2.Visible = false;
            // 
            // MedicationGroup
            // 
            this.MedicationGroup.Controls.Add(this.MedicTree);
            this.MedicationGroup.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.MedicationGroup.Location = new System.Drawing.Point(520, 8);
            this.MedicationGroup.Name = "MedicationGroup";
            this.MedicationGroup.Size = new System.Drawing.Size(250, 520);
            this.MedicationGroup.TabIndex = 2;
            this.MedicationGroup.TabStop = false;
            this.MedicationGroup.Text = "<Medication>";
            // 
            // MedicTree
            // 
            this.MedicTree.AllowDrop = true;
            this.MedicTree.ContextMenu = this.popup;
            this.MedicTree.LabelEdit = true;
            this.MedicTree.Location = new System.Drawing.Point(8, 24);
            this.MedicTree.Name = "MedicTree";
            this.MedicTree.Size = new System.Drawing.Size(232, 488);
            this.MedicTree.TabIndex = 0;
            this.MedicTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView_AfterLabelEdit);
            this.MedicTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.OnItemDrag);
            this.MedicTree.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.MedicTree.DragEnter += new System.Windows.Forms.DragEventHandler(this.OnDragEnter);
            this.MedicTree.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            this.MedicTree.DragLeave += new System.EventHandler(this.OnDragLeave);
            this.MedicTree.Enter += new System.EventHandler(this.TreeView_OnFocus);
            this.MedicTree.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyDown);
            this.MedicTree.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TreeView_KeyUp);
            this.MedicTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TreeView_MouseDown);
            // 
            // DrugDoseGroupBox
            // 
            this.DrugDoseGroupBox.Controls.Add(this.stepComboBox);
            this.DrugDoseGroupBox.Controls.Add(this.stepLabel);
            this.DrugDoseGroupBox.Controls.Add(this.drugLabel);
            this.DrugDoseGroupBox.Controls.Add(this.doseSetButton);
            this.DrugDoseGroupBox.Controls.Add(this.doseCheckBox);
            this.DrugDoseGroupBox.Controls.Add(this.unitTextBox);
            this.DrugDoseGroupBox.Controls.Add(this.unitLabel);
            this.DrugDoseGroupBox.Controls.Add(this.UpperBoundLimit);
            this.DrugDoseGroupBox.Controls.Add(this.UpperBoundUpDown);
            this.DrugDoseGroupBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.DrugDoseGroupBox.Location = new System.Drawing.Point(14, 542);
            this.DrugDoseGroupBox.Name = "DrugDoseGroupBox";
            this.DrugDoseGroupBox.Size = new System.Drawing.Size(752, 136);
            this.DrugDoseGroupBox.TabIndex = 56;
            this.DrugDoseGroupBox.TabStop = false;
            this.DrugDoseGroupBox.Text = "<Drug dose>";
            // 
            // stepComboBox
            // 
            this.stepComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.stepComboBox.Items.AddRange(new object[] {
            "0.1",
            "0.5",
            "1",
            "5",
            "10",
            "25",
            "50",
            "100",
            "250",
            "500",
            "1000"});
            this.stepComboBox.Location = new System.Drawing.Point(552, 56);
            this.stepComboBox.MaxDropDownItems = 10;
            this.stepComboBox.Name = "stepComboBox";
            this.stepComboBox.Size = new System.Drawing.Size(76, 21);
            this.stepComboBox.TabIndex = 9;
            this.stepComboBox.SelectedIndexChanged += new System.EventHandler(this.onStepChanged);
            // 
            // stepLabel
            // 
            this.stepLabel.Location = new System.Drawing.Point(418, 56);
            this.stepLabel.Name = "stepLabel";
            this.stepLabel.Size = new System.Drawing.Size(134, 20);
            this.stepLabel.TabIndex = 8;
            this.stepLabel.Text = "<step for dose:>";
            this.stepLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // drugLabel
            // 
            this.drugLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.drugLabel.Location = new System.Drawing.Point(20, 28);
            this.drugLabel.Name = "drugLabel";
            this.drugLabel.Size = new System.Drawing.Size(330, 88);
            this.drugLabel.TabIndex = 6;
            this.drugLabel.Text = "<no drug selected>";
            this.drugLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // doseSetButton
            // 
            this.doseSetButton.BackColor = System.Drawing.SystemColors.Control;
            this.doseSetButton.Location = new System.Drawing.Point(658, 98);
            this.doseSetButton.Name = "doseSetButton";
            this.doseSetButton.Size = new System.Drawing.Size(76, 20);
            this.doseSetButton.TabIndex = 5;
            this.doseSetButton.Text = "<Set dose>";
            this.doseSetButton.UseVisualStyleBackColor = false;
            this.doseSetButton.Click += new System.EventHandler(this.OnDoseSetButtonClicked);
            // 
            // doseCheckBox
            // 
            this.doseCheckBox.Location = new System.Drawing.Point(418, 28);
            this.doseCheckBox.Name = "doseCheckBox";
            this.doseCheckBox.Size = new System.Drawing.Size(212, 24);
            this.doseCheckBox.TabIndex = 4;
            this.doseCheckBox.Text = "<Doses available>";
            this.doseCheckBox.CheckedChanged += new System.EventHandler(this.OnDoseCheckChanged);
            // 
            // unitTextBox
            // 
            this.unitTextBox.Location = new System.Drawing.Point(552, 96);
            this.unitTextBox.Name = "unitTextBox";
            this.unitTextBox.Size = new System.Drawing.Size(76, 20);
            this.unitTextBox.TabIndex = 3;
            this.unitTextBox.Text = "ml / kg";
            // 
            // unitLabel
            // 
            this.unitLabel.Location = new System.Drawing.Point(418, 96);
            this.unitLabel.Name = "unitLabel";
            this.unitLabel.Size = new System.Drawing.Size(134, 20);
            this.unitLabel.TabIndex = 2;
            this.unitLabel.Text = "<unit to use:>";
            this.unitLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UpperBoundLimit
            // 
            this.UpperBoundLimit.Location = new System.Drawing.Point(418, 76);
            this.UpperBoundLimit.Name = "UpperBoundLimit";
            this.UpperBoundLimit.Size = new System.Drawing.Size(134, 20);
            this.UpperBoundLimit.TabIndex = 1;
            this.UpperBoundLimit.Text = "<Upper bound for dose:>";
            this.UpperBoundLimit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UpperBoundUpDown
            // 
            this.UpperBoundUpDown.DecimalPlaces = 1;
            this.UpperBoundUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.UpperBoundUpDown.Location = new System.Drawing.Point(552, 76);
            this.UpperBoundUpDown.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.UpperBoundUpDown.Name = "UpperBoundUpDown";
            this.UpperBoundUpDown.ReadOnly = true;
            this.UpperBoundUpDown.Size = new System.Drawing.Size(76, 20);
            this.UpperBoundUpDown.TabIndex = 0;
            // 
            // SaveAsDefaultButton
            // 
            this.SaveAsDefaultButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.SaveAsDefaultButton.BackColor = System.Drawing.SystemColors.Control;
            this.SaveAsDefaultButton.Location = new System.Drawing.Point(8, 690);
            this.SaveAsDefaultButton.Name = "SaveAsDefaultButton";
            this.SaveAsDefaultButton.Size = new System.Drawing.Size(155, 23);
            this.SaveAsDefaultButton.TabIndex = 3;
            this.SaveAsDefaultButton.Text = "<Save as Default Menu>";
            this.toolTip1.SetToolTip(this.SaveAsDefaultButton, "Click to save this menu as a default menu for all new scenarios and handlers");
            this.SaveAsDefaultButton.UseVisualStyleBackColor = false;
            this.SaveAsDefaultButton.Click += new System.EventHandler(this.SaveAsDefaultButton_Click);
            // 
            // wysiwygButton
            // 
            this.wysiwygButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.wysiwygButton.BackColor = System.Drawing.SystemColors.Control;
            this.wysiwygButton.Location = new System.Drawing.Point(332, 690);
            this.wysiwygButton.Name = "wysiwygButton";
            this.wysiwygButton.Size = new System.Drawing.Size(155, 23);
            this.wysiwygButton.TabIndex = 5;
            this.wysiwygButton.Text = "<WYSIWYG>>>";
            this.toolTip1.SetToolTip(this.wysiwygButton, "Click to see what menu will look when running scenario");
            this.wysiwygButton.UseVisualStyleBackColor = false;
            this.wysiwygButton.Click += new System.EventHandler(this.wysiwygButton_Click);
            // 
            // LoadDefaultMenuButton
            // 
            this.LoadDefaultMenuButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.LoadDefaultMenuButton.BackColor = System.Drawing.SystemColors.Control;
            this.LoadDefaultMenuButton.Location = new System.Drawing.Point(170, 690);
            this.LoadDefaultMenuButton.Name = "LoadDefaultMenuButton";
            this.LoadDefaultMenuButton.Size = new System.Drawing.Size(155, 23);
            this.LoadDefaultMenuButton.TabIndex = 4;
            this.LoadDefaultMenuButton.Text = "<Load Default Menu>";
            this.toolTip1.SetToolTip(this.LoadDefaultMenuButton, "Click to load your default menus");
            this.LoadDefaultMenuButton.UseVisualStyleBackColor = false;
            this.LoadDefaultMenuButton.Click += new System.EventHandler(this.LoadDefaultMenuButton_Click);
            // 
            // MedicationDialog
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(220)))));
            this.ClientSize = new System.Drawing.Size(776, 720);
            this.Controls.Add(this.LoadDefaultMenuButton);
            this.Controls.Add(this.wysiwygButton);
            this.Controls.Add(this.SaveAsDefaultButton);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.theCancelButton);
            this.Controls.Add(this.OKButton);
            this.Controls.Add(this.DrugDoseGroupBox);
            this.Controls.Add(this.MedicationGroup);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.MiscGroup);
            this.Controls.Add(this.ABCGroup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MedicationDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "<Edit Menu>";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyDownHandler);
            this.ABCGroup.ResumeLayout(false);
            this.MiscGroup.ResumeLayout(false);
            this.MedicationGroup.ResumeLayout(false);
            this.DrugDoseGroupBox.ResumeLayout(false);
            this.DrugDoseGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.UpperBoundUpDown)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		private void KeyDownHandler (object sender, KeyEventArgs e) 
		{
			// Disable F1
			if(e.KeyCode == Keys.F1)
				e.Handled = true;
		}

        /// <summary>
        /// Saves each tree to its session temp file, assigning the file name first if none exists
        /// yet, then closes with DialogResult.OK.
        /// </summary>
        void OnOKExit(object sender, System.EventArgs e)
        {
            TreeViewUtils tu = new TreeViewUtils();
			string tempNumber = Params.GetTempNumber();

            // The file name is empty only if it was never set in this session; it gets the same
            // temp-number scheme as in InitializeCustomComponents.
            if (Params.loadedABCMenuFile.Equals(""))
			{
				Params.loadedABCMenuFile = tempNumber + "abc.xml";
			}

			tu.saveTree(ABCTree, Params.GetTempURL() + Params.loadedABCMenuFile, TreeViewUtils.ABCMenuType);

			if (Params.loadedMiscMenuFile.Equals(""))
			{
				Params.loadedMiscMenuFile = tempNumber + "misc.xml";
			}

			tu.saveTree(MiscTree, Params.GetTempURL() + Params.loadedMiscMenuFile, TreeViewUtils.MiscMenuType);

			if (Params.loadedMedicMenuFile.Equals(""))
			{
				Params.loadedMedicMenuFile = tempNumber + "medic.xml";
			}

			tu.saveTree(MedicTree, Params.GetTempURL() + Params.loadedMedicMenuFile, TreeViewUtils.MedicMenuType);

            // DialogResult is set before Close, so the caller of ShowDialog sees OK.
            this.DialogResult = DialogResult.OK;

            this.Close();

			base.Dispose();
        }

		/// <summary>
		/// After an OK/Cancel confirmation, writes all three trees to the user's menu files, which
		/// the constructor (on a session's first opening) and Load Default Menu use in place of the
		/// shipped defaults. The dialog stays open, and the temp files are not changed.
		/// </summary>
		private void SaveAsDefaultButton_Click(object sender, System.EventArgs e)
		{
			bool saveDefaulet = false;

			string caption = Params.resTranslate("saveAsDefaultMenu");
			if (MessageBox.Show(Params.resTranslate("setDefaultEventMenusMessage"), caption, MessageBoxButtons.OKCancel) == DialogResult.Cancel)
			{
				return;
			}

			saveDefaulet = true;

			TreeViewUtils tu = new TreeViewUtils();

			if (saveDefaulet)
			{
				tu.saveTree(ABCTree, Params.MENU_FILE_ABC_FULLPATH, TreeViewUtils.ABCMenuType);
				tu.saveTree(MiscTree, Params.MENU_FILE_MISC_FULLPATH, TreeViewUtils.MiscMenuType);
				tu.saveTree(MedicTree, Params.MENU_FILE_MEDIC_FULLPATH, TreeViewUtils.MedicMenuType);
			}
		}

        void OnHelpClick(object sender, System.EventArgs e)
        {
			// Opens the help file at the CodeBase location joined with the menu help path.
			Help.ShowHelp(this, Params.CodeBase + Params.HELP_PATH_MENU);
		}

        /// <summary>
        /// Closes without saving, so the temp menu files keep the contents they had when the dialog
        /// opened or at the last Save.
        /// </summary>
        void OnCancelClicked(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
			base.Dispose();
		}

		private void OnDoseCheckChanged(object sender, System.EventArgs e)
		{
		}

		private void OnDoseSetButtonClicked(object sender, System.EventArgs e)
		{
		}

		private void onStepChanged(object sender, System.EventArgs e)
		{
		}
	
		/// <summary>
		/// Switches between editing and a preview that shows only what is visible at run time. The
		/// current trees are saved to extra temp files before hidden nodes are removed and are
		/// reloaded from them when switching back.
		/// </summary>
		private void wysiwygButton_Click(object sender, System.EventArgs e)
		{
			wysiwygView = !wysiwygView;
			if (wysiwygView)
			{
				// Removing hidden nodes changes the trees themselves, so this saved copy is the
				// only way back to the full trees.
				this.saveTempFiles();
				wysiwygButton.Text = Params.resTranslate("NormalViewButton");

				// Disable anything but a view
				OKButton.Enabled = false;
				theCancelButton.Enabled = false;
				SaveAsDefaultButton.Enabled = false;


				// Only show what is visible at run time
				// i.e. Remove all hidden folders and events!
				removeHiddenNodes(ABCTree.Nodes);
				ABCTree.AllowDrop = false;
				ABCTree.LabelEdit = false;
				ABCTree.ContextMenu = null;

				// Repeat for Misc tree
				removeHiddenNodes(MiscTree.Nodes);
				MiscTree.AllowDrop = false;
				MiscTree.LabelEdit = false;
				MiscTree.ContextMenu = null;

				// And same for the Medication tree
				removeHiddenNodes(MedicTree.Nodes);
				MedicTree.AllowDrop = false;
				MedicTree.LabelEdit = false;
				MedicTree.ContextMenu = null;
			}
			else
			{
				// Reloads the full trees that were saved when the preview started and deletes
				// those temp copies.
				this.restoreTempFiles();
				wysiwygButton.Text = Params.resTranslate("WYSIWYGViewButton");

				// Enable functionality
				OKButton.Enabled = true;
				theCancelButton.Enabled = true;
				SaveAsDefaultButton.Enabled = true;

				ABCTree.AllowDrop = true;
				ABCTree.LabelEdit = true;
				ABCTree.ContextMenu = popup;

				MiscTree.AllowDrop = true;
				MiscTree.LabelEdit = true;
				MiscTree.ContextMenu = popup;

				MedicTree.AllowDrop = true;
				MedicTree.LabelEdit = true;
				MedicTree.ContextMenu = popup;
			}
		}

		/// <summary>
		/// Removes hidden nodes at every level; a hidden folder goes with its whole subtree.
		/// Example: for [H, V, H], i = 0 removes H, i goes back to 0 and V (a folder) is searched,
		/// then the last H is removed, leaving [V].
		/// </summary>
		private void removeHiddenNodes(TreeNodeCollection nodes)
		{
			for(int i=0; i<nodes.Count; ++i)
			{
				if(((MyTreeNode2)nodes[i]).IsHidden)
				{
					nodes.RemoveAt(i);
					// RemoveAt moves the following nodes down by one, so the index is stepped back
					// to look at the same slot again.
					i--;	// To compensate for removal
				}
				else if(((MyTreeNode2)nodes[i]).IsFolder)
				{
					// If a folder and not hidden, check inside recursively
					removeHiddenNodes(nodes[i].Nodes);
				}
			}
		}
		
		/// <summary>
		/// The "___" names are fixed and separate from the session's loaded menu file names, so the
		/// preview never overwrites the working menus.
		/// </summary>
		private void saveTempFiles()
		{
			TreeViewUtils tu = new TreeViewUtils();

			tu.saveTree(ABCTree, Params.GetTempURL() + "___abc.xml", TreeViewUtils.ABCMenuType);
			tu.saveTree(MiscTree, Params.GetTempURL() + "___misc.xml", TreeViewUtils.MiscMenuType);
			tu.saveTree(MedicTree, Params.GetTempURL() + "___medic.xml", TreeViewUtils.MedicMenuType);
		}
		/// <summary>
		/// Each tree is emptied before loading, and its copy is deleted afterwards, so the next
		/// preview starts from fresh files.
		/// </summary>
		private void restoreTempFiles()
		{
			TreeViewUtils tu = new TreeViewUtils();
			
			ABCTree.Nodes.Clear();
			tu.loadTree(ABCTree, Params.GetTempURL() + "___abc.xml", TreeViewUtils.ABCMenuType);
			System.IO.File.Delete(Params.GetTempURL() + "___abc.xml");

			MiscTree.Nodes.Clear();
			tu.loadTree(MiscTree, Params.GetTempURL() + "___misc.xml", TreeViewUtils.MiscMenuType);
			System.IO.File.Delete(Params.GetTempURL() + "___misc.xml");

			MedicTree.Nodes.Clear();
			tu.loadTree(MedicTree, Params.GetTempURL() + "___medic.xml", TreeViewUtils.MedicMenuType);
			System.IO.File.Delete(Params.GetTempURL() + "___medic.xml");
		}

		/// <summary>
		/// After confirmation, replaces all three trees with the user's saved default menus, or
		/// with the shipped defaults when the user file is missing. The files are loaded directly,
		/// without the addUserEventsToXMLTree step used on opening, and are kept only if Save is
		/// pressed.
		/// </summary>
		private void LoadDefaultMenuButton_Click(object sender, System.EventArgs e)
		{
			string caption = Params.resTranslate("loadDefaultMenu");
			string question = Params.resTranslate("loadDefaultMenuQuestion");
			if (MessageBox.Show(this,question,caption,MessageBoxButtons.YesNo) == DialogResult.Yes) 
			{

				TreeViewUtils tu = new TreeViewUtils();

				ABCTree.Nodes.Clear();

				if (System.IO.File.Exists(Params.MENU_FILE_ABC_FULLPATH))
				{
					tu.loadTree(ABCTree, Params.MENU_FILE_ABC_FULLPATH,
						TreeViewUtils.ABCMenuType);
				}
				else
				{
					tu.loadTree(ABCTree, Params.MENU_FILE_ABC_DEFAULT_FULLPATH,
						TreeViewUtils.ABCMenuType);
				}

				MiscTree.Nodes.Clear();

				if (System.IO.File.Exists(Params.MENU_FILE_MISC_FULLPATH))
				{
					tu.loadTree(MiscTree, Params.MENU_FILE_MISC_FULLPATH,
						TreeViewUtils.MiscMenuType);
				}
				else
				{
					tu.loadTree(MiscTree, Params.MENU_FILE_MISC_DEFAULT_FULLPATH,
						TreeViewUtils.MiscMenuType);
				}

				MedicTree.Nodes.Clear();

				if (System.IO.File.Exists(Params.MENU_FILE_MEDIC_FULLPATH))
				{
					tu.loadTree(MedicTree, Params.MENU_FILE_MEDIC_FULLPATH,
						TreeViewUtils.MedicMenuType);
				}
				else
				{
					tu.loadTree(MedicTree, Params.MENU_FILE_MEDIC_DEFAULT_FULLPATH,
						TreeViewUtils.MedicMenuType);
				}
			}
		}
	}
}
