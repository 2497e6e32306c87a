/*
 * Runs a dialog in which the user binds events and sounds to the hotspot buttons drawn over a
 * remote control picture. Four trees on the left hold the ABC, misc and medic menus, loaded from
 * XML files in the temp folder, and the .wav files of the sounds folder; tab-style buttons pick
 * which tree is shown. Dragging a leaf node carries a string of tree prefix plus node text, and a
 * drop on a hotspot raises HSpotDDPerformed, which updateButtonTable turns into a hotspot-name to
 * language-independent-name entry in buttonTable. Dropping a hotspot on the dust bin clears it. OK
 * writes buttonTable to an XML file in the temp folder and copies the sounds it uses into the temp
 * sounds folder.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.IO;
namespace SimMan.Remote_Control
{
	/// <summary>
	/// Modal dialog; OK sets DialogResult.OK even when saving fails, and the cancel button closes
	/// with Cancel without writing anything.
	/// </summary>
	public class RemoteControlSetup : Form
	{
		#region Component Variables

		/// <summary>
		/// Picture of the lower button group; the C and CShift hotspots are placed over it.
		/// </summary>
		private System.Windows.Forms.PictureBox userButtonsGroup;
		/// <summary>
		/// Enlarged picture of the upper button group; the A and AShift hotspots are placed over
		/// it.
		/// </summary>
		private System.Windows.Forms.PictureBox UserButtonsZoomGroup;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The four trees are created in code, not by the designer, so they are null until
		/// InitializeCustomControls runs.
		/// </summary>
		private System.Windows.Forms.TreeView ABCTree;
		private System.Windows.Forms.TreeView MiscTree;
		private System.Windows.Forms.TreeView MedicTree;
        /// <summary>
        /// Lists files from a folder instead of an XML menu; drags from it are prefixed "SND".
        /// </summary>
        private MyFileTreeView SoundsTree;
		private System.Windows.Forms.ImageList treeImages;
		private System.Windows.Forms.Button ABCButton;
		private System.Windows.Forms.Button miscButton;
		private System.Windows.Forms.Button medButton;
		private System.Windows.Forms.Button soundsButton;
		private System.Windows.Forms.Button OKButton;
		private System.Windows.Forms.Label dustbinLabel;
		/// <summary>
		/// Tab-style replacements for the four designer buttons; OnTabButtonClicked only reacts to
		/// these.
		/// </summary>
		private TabStyleButton ABCTabButton;
		private TabStyleButton miscTabButton;
		private TabStyleButton medicTabButton;
		private TabStyleButton soundsTabButton;
		private System.Windows.Forms.Label cardiacLabel;
		private System.Windows.Forms.Label airwayLabel;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Label dustBinTextLabel;
		private System.Windows.Forms.Label remoteDescriptionLabel;
		/// <summary>
		/// Hotspots over the remote picture; each Name is the key used in buttonTable and in the
		/// saved remote XML file.
		/// </summary>
		private HSpot A5;
		private HSpot A4;
		private HSpot A3;
		private HSpot A2;
		private HSpot A1;
		private HSpot AShift5;
		private HSpot AShift4;
		private HSpot AShift3;
		private HSpot AShift2;
		private HSpot AShift1;
		private HSpot C5;
		private HSpot C4;
		private HSpot C3;
		private HSpot C2;
		private HSpot C1;
		private HSpot CShift5;
		private HSpot CShift4;
		private HSpot CShift3;
		private HSpot CShift2;
		private HSpot CShift1;
		#endregion

		#region Constructor and Destructor
		/// <summary>
		/// Class constructor. Initializes the class and loads the needed menu
		/// files to put in the trees at the left, then loads the button table
		/// of the remote control and updates its buttons.
		/// </summary>
		public RemoteControlSetup()
		{
			// The order matters: the trees must exist before events are wired and before loadTrees
			// sets their images and content, the tab buttons must exist before translate sets
			// their text, and buttonTable must be loaded before updateButtons reads it.
			InitializeComponent();
			InitializeCustomControls();
			InitializeEventHandling();
			loadTrees();
            // Creating the table before loading means that if loadRemoteButtonTable catches an
            // error, updateButtons and updateButtonTable still get an empty table to work on.
            buttonTable = new Hashtable();
			// Outside scenario mode the form and dust bin switch to silver; otherwise the designer
			// colour stays.
			if (!RuntimeModeController.IsScenarioMode())
			{
				this.BackColor = System.Drawing.Color.Silver;
				dustbinLabel.BackColor = System.Drawing.Color.Silver;
			}
            

			// Set dust bin image and make it transparent
            Bitmap newBitMap = (Bitmap)new ResourceManager("SimMan.midero_common_scenario_files.images", Assembly.GetExecutingAssembly()).GetObject("recycleBin");
			// The colour of pixel (1,1) is treated as the background and made transparent.
			newBitMap.MakeTransparent(newBitMap.GetPixel(1,1));
			// The icon is scaled into a new bitmap the size of the label (88 by 72 in the
			// designer), so the whole image fits regardless of the source size.
			Bitmap newoverlayBitMap = new Bitmap(dustbinLabel.Width,dustbinLabel.Height);
			Graphics tmpGraphics = Graphics.FromImage(newoverlayBitMap);
			tmpGraphics.DrawImage(newBitMap,new Rectangle(0,0,newoverlayBitMap.Width,newoverlayBitMap.Height),new Rectangle(0,0,newBitMap.Width,newBitMap.Height),GraphicsUnit.Pixel);
			tmpGraphics.Dispose();
			newBitMap.Dispose();
			dustbinLabel.Image = newoverlayBitMap;
			dustbinLabel.ImageAlign = ContentAlignment.MiddleCenter;
			// Clears the designer placeholder text so only the image shows.
			dustbinLabel.Text = "";

			// Set remote group image
			((Bitmap)UserButtonsZoomGroup.Image).MakeTransparent(Color.White);
			((Bitmap)userButtonsGroup.Image).MakeTransparent(Color.White);
			// Translated all the labels and buttons with text
			translate();
			// Loads the saved bindings, then writes their translated names onto the matching
			// hotspots.
			loadRemoteButtonTable();
			updateButtons();
		}

		

		/// <summary>
		/// Connect all the events needed.
		/// </summary>
		private void InitializeEventHandling()
		{
			// Every tree uses the same two handlers; MouseDown records which tree and node was
			// pressed, and OnItemDrag reads those fields to build the drag payload.
			ABCTree.ItemDrag += new ItemDragEventHandler(OnItemDrag);
			MiscTree.ItemDrag += new ItemDragEventHandler(OnItemDrag);
			MedicTree.ItemDrag += new ItemDragEventHandler(OnItemDrag);
			SoundsTree.ItemDrag += new ItemDragEventHandler(OnItemDrag);

			ABCTree.MouseDown += new MouseEventHandler(TreeView_MouseDown);
			MiscTree.MouseDown += new MouseEventHandler(TreeView_MouseDown);
			MedicTree.MouseDown += new MouseEventHandler(TreeView_MouseDown);
			SoundsTree.MouseDown += new MouseEventHandler(TreeView_MouseDown);

			// All twenty hotspots report completed drops to updateButtonTable, which keeps
			// buttonTable in step with what the remote shows.
			A1.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			A2.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			A3.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			A4.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			A5.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			AShift1.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			AShift2.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			AShift3.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			AShift4.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			AShift5.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			C1.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			C2.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			C3.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			C4.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			C5.HSpotDDPerformed += new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			CShift1.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			CShift2.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			CShift3.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			CShift4.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
			CShift5.HSpotDDPerformed +=new HSpot.HSpotDDPerformedEvent(updateButtonTable);
		}

		/// <summary>
		/// Create the tree views and replace the designer buttons with tab style buttons.
		/// </summary>
		private void InitializeCustomControls()
		{
			// Init the tree views
			ABCTree = new System.Windows.Forms.TreeView();
			MiscTree = new System.Windows.Forms.TreeView();
			MedicTree = new System.Windows.Forms.TreeView();
			SoundsTree = new MyFileTreeView();

			this.Controls.Add(ABCTree);
			// All four trees share one rectangle below the tab row; showTree decides which is
			// visible. With ABCButton at (8,16) and height 23, the top is 16+23+8 = 47.
			ABCTree.Location = new Point(ABCButton.Left,ABCButton.Bottom+8);
			ABCTree.Height = 572;
			// soundsButton has no size set in the designer, so it keeps the default 75 pixel
			// width: 272+75-8 = 339 pixels wide.
			ABCTree.Width = soundsButton.Right - ABCButton.Left;
			ABCTree.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Bottom;
			
			this.Controls.Add(MiscTree);
			MiscTree.Location = new Point(ABCButton.Left,ABCButton.Bottom+8);
			MiscTree.Height = 572;
			MiscTree.Width = soundsButton.Right - ABCButton.Left;
			MiscTree.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Bottom;

			this.Controls.Add(MedicTree);
			MedicTree.Location = new Point(ABCButton.Left,ABCButton.Bottom+8);
			MedicTree.Height = 572;
			MedicTree.Width = soundsButton.Right - ABCButton.Left;
			MedicTree.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Bottom;

			this.Controls.Add(SoundsTree);
			SoundsTree.Location = new Point(ABCButton.Left,ABCButton.Bottom+8);
			SoundsTree.Height = 572;
			SoundsTree.Width = soundsButton.Right - ABCButton.Left;
			SoundsTree.Anchor = AnchorStyles.Left|AnchorStyles.Top|AnchorStyles.Bottom;

			// Init the tab buttons
			this.ABCTabButton = new TabStyleButton();
			this.miscTabButton = new TabStyleButton();
			this.medicTabButton = new TabStyleButton();
			this.soundsTabButton = new TabStyleButton();

			this.ABCTabButton.Name = "ABCTabButton";
			// Each tab button copies the bounds and text of the designer button it replaces, so
			// the layout stays as designed.
			this.ABCTabButton.Location = ABCButton.Location;
			this.ABCTabButton.Size = ABCButton.Size;
			this.miscTabButton.Name = "miscTabButton";
			this.miscTabButton.Location = miscButton.Location;
			this.miscTabButton.Size = miscButton.Size;
			this.medicTabButton.Name = "medicTabButton";
			this.medicTabButton.Location = medButton.Location;
			this.medicTabButton.Size = medButton.Size;
			this.soundsTabButton.Name = "soundsTabButton";
			this.soundsTabButton.Location = soundsButton.Location;
			this.soundsTabButton.Size = soundsButton.Size;

			this.ABCTabButton.Text = ABCButton.Text;
			this.miscTabButton.Text = miscButton.Text;
			this.medicTabButton.Text = medButton.Text;
			this.soundsTabButton.Text = soundsButton.Text;
			this.ABCTabButton.Click += new EventHandler(OnTabButtonClicked);
			this.miscTabButton.Click += new EventHandler(OnTabButtonClicked);
			this.medicTabButton.Click += new EventHandler(OnTabButtonClicked);
			this.soundsTabButton.Click += new EventHandler(OnTabButtonClicked);

			// The designer buttons are taken off the form; only the tab buttons remain clickable.
			this.Controls.Remove(ABCButton);
			this.Controls.Remove(miscButton);
			this.Controls.Remove(medButton);
			this.Controls.Remove(soundsButton);
			this.Controls.Add(this.ABCTabButton);
			this.Controls.Add(this.miscTabButton);
			this.Controls.Add(this.medicTabButton);
			this.Controls.Add(this.soundsTabButton);

			// ABC is marked as the selected tab at start; Invalidate repaints it in the selected
			// style.
			this.ABCTabButton.IsSelected = true;
			this.ABCTabButton.Invalidate();
		}
		#endregion
		
		/// <summary>
		/// Load all the trees from the correct files. If no filenname has been
		/// set for any of the trees, a temporary name is used and the events added
		/// (from outside the sceanrio) are added to the tree which is 
		/// then displayed.
		/// </summary>
		private void loadTrees()
		{
			treeImages = new ImageList();
			// One image list is shared by all four trees.
			treeImages.ImageStream = (ImageListStreamer)Params.resImages("menuTreeImageListStream");
			ABCTree.ImageList = treeImages;
			MiscTree.ImageList = treeImages;
			MedicTree.ImageList = treeImages;
			SoundsTree.ImageList = treeImages;
			// Refreshes the user events before reading them, so events added outside the scenario
			// appear in the menus.
			ScenEdit.Get().updateUserEvents();
			ArrayList userEvents = ScenEdit.Get().UserEvents;
			TreeViewUtils tvUtils = new TreeViewUtils();
			// A single temp number prefixes all three new menu file names made in this call.
			string tmpNr = Params.GetTempNumber();
            try
			{
				// load ABC
				if (Params.loadedABCMenuFile.Equals(""))
				{
					// The name is stored before the call that may throw, so the next load takes
					// the else branch even if this write failed.
					Params.loadedABCMenuFile = tmpNr + "abc.xml";
					tvUtils.addUserEventsToXMLTree(userEvents,Params.MENU_FILE_ABC_FULLPATH,Params.GetTempURL()+Params.loadedABCMenuFile,TreeViewUtils.ABCMenuType,false);
				}
				else
				{
					tvUtils.addUserEventsToXMLTree(userEvents,Params.GetTempURL()+Params.loadedABCMenuFile,Params.GetTempURL()+Params.loadedABCMenuFile,TreeViewUtils.ABCMenuType,false);
				} 
			}
			catch (Exception ex)
			{
				// The error is only logged; loadTree below still runs on whatever file the temp
				// path holds.
				Params.log(DateTime.Now.ToString() + " (RemoteControlSetup.cs) constructor: The following error was caught when trying to add events to ABC menu file" + ex.Message);
			}
			tvUtils.loadTree(ABCTree,Params.GetTempURL()+Params.loadedABCMenuFile,TreeViewUtils.ABCMenuType);
			// load MISC
			try
			{
				if (Params.loadedMiscMenuFile.Equals(""))
				{
					Params.loadedMiscMenuFile = tmpNr + "misc.xml";
					tvUtils.addUserEventsToXMLTree(userEvents,Params.MENU_FILE_MISC_FULLPATH,Params.GetTempURL()+Params.loadedMiscMenuFile,TreeViewUtils.MiscMenuType,false);
				}
				else
				{
					tvUtils.addUserEventsToXMLTree(userEvents,Params.GetTempURL()+Params.loadedMiscMenuFile,Params.GetTempURL()+Params.loadedMiscMenuFile,TreeViewUtils.MiscMenuType,false);
				} 
			}
			catch (Exception ex)
			{
				Params.log(DateTime.Now.ToString() + " (RemoteControlSetup.cs) constructor: The following error was caught when trying to add events to MISC menu file" + ex.Message);
			}
			tvUtils.loadTree(MiscTree,Params.GetTempURL()+Params.loadedMiscMenuFile,TreeViewUtils.MiscMenuType);
			// load MEDIC
			try
			{
				if (Params.loadedMedicMenuFile.Equals(""))
				{
					Params.loadedMedicMenuFile = tmpNr + "medic.xml";
					tvUtils.addUserEventsToXMLTree(userEvents,Params.MENU_FILE_MEDIC_FULLPATH,Params.GetTempURL()+Params.loadedMedicMenuFile,TreeViewUtils.MedicMenuType,false);
				}
				else
				{
					tvUtils.addUserEventsToXMLTree(userEvents,Params.GetTempURL()+Params.loadedMedicMenuFile,Params.GetTempURL()+Params.loadedMedicMenuFile,TreeViewUtils.MedicMenuType,false);
				} 
			}
			catch (Exception ex)
			{
				Params.log(DateTime.Now.ToString() + " (RemoteControlSetup.cs) constructor: The following error was caught when trying to add events to MED menu file" + ex.Message);
			}
			tvUtils.loadTree(MedicTree,Params.GetTempURL()+Params.loadedMedicMenuFile,TreeViewUtils.MedicMenuType);
            // The sounds tree is filled from the .wav files of the sounds folder; the last
            // argument is passed as false.
            SoundsTree.fill(Params.SOUNDS_DIR, ".wav", false);
        }

		/// <summary>
		/// Load the remote control button table from the temp folder.
		/// </summary>
		public void loadRemoteButtonTable()
		{
			try
			{
				// With no remote file name set, the plain remote.xml in the temp folder is read.
				if (Params.loadedRemoteIniFile.Equals(""))
				{
					buttonTable = XMLRemoteControl.LoadRemoteControlFromXMLFile(Params.GetTempURL()+"remote.xml");
				}
				else
				{
					buttonTable = XMLRemoteControl.LoadRemoteControlFromXMLFile(Params.GetTempURL()+Params.loadedRemoteIniFile);
				}
				Console.WriteLine("loaded remote control from file and updated buttons...");
			}
			catch (Exception ex) 
			{
				ex.ToString();
				// On failure buttonTable keeps its previous contents, which is the empty table
				// from the constructor on first load.
				Params.dbPriOut("Error deserializing remote control file.", (int) Severity.MESSAGE_ERROR);
			}
		}
		
		/// <summary>
		/// Updates the buttons on the remote control from the button table.
		/// </summary>
		public void updateButtons()
		{
			// Keys are hotspot names and values are stored language-independent names; each is
			// translated for display. A key with no hotspot of that name is skipped by
			// setEventOnRemote.
			IEnumerator myEnumerator = buttonTable.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				string key = (string)((DictionaryEntry)myEnumerator.Current).Key;
				string value = (string)buttonTable[key];
				setEventOnRemote(key,eventTranslate(value));
			}
		}

		/// <summary>
		/// After a drag-n-drop is performed, this method is called to update 
		/// the local button table. If the button already has a key i nthe button table, for instance if a 
		/// button is dragged from one place to another, that key is removed.
		/// Precondition: hs is not null.
		/// </summary>
		/// <param name="hs">The hotspot that has been dropped on</param>
		public void updateButtonTable(HSpot hs)
		{
			Console.WriteLine("updateButtonTable");
			// Hashtable.Add throws on a duplicate key, so an existing binding for this hotspot is
			// removed first; a second drop on the same hotspot replaces the old event.
			if (buttonTable.ContainsKey(hs.Name))
			{
				buttonTable.Remove(hs.Name);
			}
			// retranslate event name to make sure it's language independant.
			buttonTable.Add(hs.Name,eventRetranslate(hs.EventName));
		}

		/// <summary>
		/// Method to set an event on a button on the remote control.
		/// </summary>
		/// <param name="key">The key to which the button has been bound earlier.</param>
		/// <param name="eventname">The name of the event.</param>
		private void setEventOnRemote(string key, string eventname)
		{
			// Only the form's direct children are searched, and the first hotspot whose name
			// matches gets the event.
			foreach (System.Windows.Forms.Control ctrl in this.Controls)
			{
				if (ctrl is HSpot && ((HSpot)ctrl).Name.Equals(key))
				{
					((HSpot)ctrl).EventName = eventname;
					break;
				}
			}
		}

		/// <summary>
		/// Gets the node upon which the mouse was pressed on in a treeview.
		/// If the sender is not a TreeView this method returns imediately.
		/// </summary>
		/// <param name="sender">The sender of the event, hopefully a TreeView</param>
		/// <param name="e">The MouseEven arguments that describe the click et al.</param>
		private void TreeView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (!(sender is TreeView))
			{
				return;
			}
			contextTree = (TreeView)sender;
			// GetNodeAt returns null over an empty area; OnItemDrag then falls back to the node in
			// the drag arguments.
			contextNode = (MyTreeNode2) contextTree.GetNodeAt(e.X,e.Y);
			contextTree.SelectedNode = contextNode;
		}
		
		/// <summary>
		/// Perform a drag-n-drop operation when a node has been dragged.
		/// </summary>
		/// <param name="sender">The sender of the event, hopefully a TreeView</param>
		/// <param name="e">The item drag event arguments, describing the drag.</param>
		private void OnItemDrag(object sender, ItemDragEventArgs e)
		{
			// Only left-button drags start a drag and drop.
			if(e.Button == MouseButtons.Left)
			{
				MyTreeNode2 draggedNode;
				if (null != contextNode)
				{
					draggedNode = contextNode;   
				}
				else
				{
					draggedNode = (MyTreeNode2)e.Item;
				}
				DataObject data = new DataObject();
				// Folder nodes are never dragged, so a hotspot can only receive a single event or
				// sound.
				if(!draggedNode.IsFolder) // only allow drag 'n' drop with pure events.
				{
					// The payload is the tree prefix plus the node text, for example a sound node
					// gives "SND" followed by its text; a tree other than these four sends the
					// text unprefixed.
					string prefix = draggedNode.Text;
					if (contextTree == MedicTree)
					{
						prefix = TreeViewUtils.MedicMenuType + prefix;
					}
					else if (contextTree == ABCTree)
					{
						prefix = TreeViewUtils.ABCMenuType + prefix;
					} 
					else if (contextTree == MiscTree)
					{
						prefix = TreeViewUtils.MiscMenuType + prefix;
					}
					else if (contextTree == SoundsTree)
					{
						prefix = "SND"+prefix;
					}
					data.SetData(typeof(String), prefix);
					// The drag starts from the tree recorded at mouse down, with the payload
					// stored as a String.
					contextTree.DoDragDrop(data, DragDropEffects.All);
				}
			}
		}

		/// <summary>
		/// Allow a button of the Remote Control picture to be dragged over the dust bin image.
		/// </summary>
		/// <param name="sender">The dust bin image label</param>
		/// <param name="e">The drag event arguments.</param>
		private void OnDustBinDragOver(object sender, DragEventArgs e)
		{
			// Only hotspots dragged from the remote are accepted; string payloads from the trees
			// leave the effect unchanged.
			if (e.Data.GetDataPresent(typeof(HSpot)))
			{
				e.Effect = DragDropEffects.Move;
			}
		}
		
		/// <summary>
		/// Empty the button in the Remote Control picture, when a user drags a button onto the dust bin image.
		/// </summary>
		/// <param name="sender">The dust bin image label</param>
		/// <param name="e">The drag event arguments.</param>
		private void OnDustBinDragDrop(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(HSpot)))
			{
				HSpot hs = (HSpot) e.Data.GetData(typeof(HSpot));
				if (hs != null)
				{
					// Removes the binding so the next save drops it, then clears the hotspot on
					// screen.
					if (buttonTable.ContainsKey(hs.Name))
					{
						buttonTable.Remove(hs.Name);
					}
					hs.EventName = "";
					hs.empty();
				}
			}
		}

		/// <summary>
		/// Translates a language specific event title back to its language independent name.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private string eventRetranslate(string s)
		{
			if (s.Length < 4) return s;  // eventName should be at least 4 char long, e.g. 'ABCxx'
			// The first three characters are taken as the menu prefix and the rest is mapped back
			// through the matching default table, for example an ABC prefix plus a shown title
			// becomes the ABC prefix plus the stored name. Strings with no known prefix, such as
			// sounds, come back unchanged.
			if (s.StartsWith(TreeViewUtils.ABCMenuType))
			{
				s = TreeViewUtils.ABCMenuType + Params.DefaultABC.retranslate(s.Substring(3));
			}
			if (s.StartsWith(TreeViewUtils.MiscMenuType))
			{
				s = TreeViewUtils.MiscMenuType + Params.DefaultMisc.retranslate(s.Substring(3));
			}
			if (s.StartsWith(TreeViewUtils.MedicMenuType))
			{
				s = TreeViewUtils.MedicMenuType + Params.DefaultMedication.retranslate(s.Substring(3));
			}
			return s;
		}

		/// <summary>
		/// Translates an event to its language specific title.
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private string eventTranslate(string s)
		{
			// Reverse of eventRetranslate: strings shorter than four characters and those without
			// a known menu prefix are returned as they are, the rest get the display title for the
			// current language.
			if (s.Length < 4) return s;
			if (s.StartsWith(TreeViewUtils.ABCMenuType))
			{
				s = TreeViewUtils.ABCMenuType + Params.DefaultABC.translate(s.Substring(3));
			}
			if (s.StartsWith(TreeViewUtils.MiscMenuType))
			{
				s = TreeViewUtils.MiscMenuType + Params.DefaultMisc.translate(s.Substring(3));
			}
			if (s.StartsWith(TreeViewUtils.MedicMenuType))
			{
				s = TreeViewUtils.MedicMenuType + Params.DefaultMedication.translate(s.Substring(3));
			}
			return s;
		}

		#region Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RemoteControlSetup));
			this.dustbinLabel = new System.Windows.Forms.Label();
			this.OKButton = new System.Windows.Forms.Button();
			this.A5 = new SimMan.Remote_Control.HSpot();
			this.A4 = new SimMan.Remote_Control.HSpot();
			this.A3 = new SimMan.Remote_Control.HSpot();
			this.A2 = new SimMan.Remote_Control.HSpot();
			this.A1 = new SimMan.Remote_Control.HSpot();
			this.AShift5 = new SimMan.Remote_Control.HSpot();
			this.AShift4 = new SimMan.Remote_Control.HSpot();
			this.AShift3 = new SimMan.Remote_Control.HSpot();
			this.AShift2 = new SimMan.Remote_Control.HSpot();
			this.AShift1 = new SimMan.Remote_Control.HSpot();
			this.userButtonsGroup = new System.Windows.Forms.PictureBox();
			this.UserButtonsZoomGroup = new System.Windows.Forms.PictureBox();
			this.ABCButton = new System.Windows.Forms.Button();
			this.miscButton = new System.Windows.Forms.Button();
			this.medButton = new System.Windows.Forms.Button();
			this.soundsButton = new System.Windows.Forms.Button();
			this.dustBinTextLabel = new System.Windows.Forms.Label();
			this.C5 = new SimMan.Remote_Control.HSpot();
			this.C4 = new SimMan.Remote_Control.HSpot();
			this.C3 = new SimMan.Remote_Control.HSpot();
			this.C2 = new SimMan.Remote_Control.HSpot();
			this.C1 = new SimMan.Remote_Control.HSpot();
			this.CShift5 = new SimMan.Remote_Control.HSpot();
			this.CShift4 = new SimMan.Remote_Control.HSpot();
			this.CShift3 = new SimMan.Remote_Control.HSpot();
			this.CShift2 = new SimMan.Remote_Control.HSpot();
			this.CShift1 = new SimMan.Remote_Control.HSpot();
			this.cardiacLabel = new System.Windows.Forms.Label();
			this.airwayLabel = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.remoteDescriptionLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// dustbinLabel
			// 
			this.dustbinLabel.AllowDrop = true;
			this.dustbinLabel.BackColor = System.Drawing.Color.Transparent;
			this.dustbinLabel.Location = new System.Drawing.Point(424, 440);
			this.dustbinLabel.Name = "dustbinLabel";
			this.dustbinLabel.Size = new System.Drawing.Size(88, 72);
			this.dustbinLabel.TabIndex = 36;
			this.dustbinLabel.Text = "DUSTBIN - text not visible, image loaded in constructor";
			this.dustbinLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.dustbinLabel.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDustBinDragDrop);
			this.dustbinLabel.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDustBinDragOver);
			// 
			// OKButton
			// 
			this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.OKButton.BackColor = System.Drawing.SystemColors.Control;
			this.OKButton.Location = new System.Drawing.Point(488, 596);
			this.OKButton.Name = "OKButton";
			this.OKButton.TabIndex = 35;
			this.OKButton.Text = "OK";
			this.OKButton.Click += new System.EventHandler(this.OnOkClicked);
			// 
			// A5
			// 
			this.A5.AllowDrop = true;
			this.A5.BackColor = System.Drawing.Color.Red;
			this.A5.EventName = "";
			this.A5.Location = new System.Drawing.Point(592, 244);
			this.A5.Name = "A5";
			this.A5.Size = new System.Drawing.Size(28, 16);
			this.A5.TabIndex = 34;
			this.A5.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// A4
			// 
			this.A4.AllowDrop = true;
			this.A4.BackColor = System.Drawing.Color.Red;
			this.A4.EventName = "";
			this.A4.Location = new System.Drawing.Point(552, 244);
			this.A4.Name = "A4";
			this.A4.Size = new System.Drawing.Size(28, 16);
			this.A4.TabIndex = 33;
			this.A4.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// A3
			// 
			this.A3.AllowDrop = true;
			this.A3.BackColor = System.Drawing.Color.Red;
			this.A3.EventName = "";
			this.A3.Location = new System.Drawing.Point(516, 244);
			this.A3.Name = "A3";
			this.A3.Size = new System.Drawing.Size(28, 16);
			this.A3.TabIndex = 32;
			this.A3.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// A2
			// 
			this.A2.AllowDrop = true;
			this.A2.BackColor = System.Drawing.Color.Red;
			this.A2.EventName = "";
			this.A2.Location = new System.Drawing.Point(476, 244);
			this.A2.Name = "A2";
			this.A2.Size = new System.Drawing.Size(28, 16);
			this.A2.TabIndex = 31;
			this.A2.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// A1
			// 
			this.A1.AllowDrop = true;
			this.A1.BackColor = System.Drawing.Color.Red;
			this.A1.EventName = "";
			this.A1.Location = new System.Drawing.Point(436, 244);
			this.A1.Name = "A1";
			this.A1.Size = new System.Drawing.Size(28, 16);
			this.A1.TabIndex = 30;
			this.A1.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// AShift5
			// 
			this.AShift5.AllowDrop = true;
			this.AShift5.BackColor = System.Drawing.Color.Red;
			this.AShift5.EventName = "";
			this.AShift5.Location = new System.Drawing.Point(592, 212);
			this.AShift5.Name = "AShift5";
			this.AShift5.Size = new System.Drawing.Size(28, 12);
			this.AShift5.TabIndex = 29;
			this.AShift5.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// AShift4
			// 
			this.AShift4.AllowDrop = true;
			this.AShift4.BackColor = System.Drawing.Color.Red;
			this.AShift4.EventName = "";
			this.AShift4.Location = new System.Drawing.Point(552, 212);
			this.AShift4.Name = "AShift4";
			this.AShift4.Size = new System.Drawing.Size(28, 12);
			this.AShift4.TabIndex = 28;
			this.AShift4.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// AShift3
			// 
			this.AShift3.AllowDrop = true;
			this.AShift3.BackColor = System.Drawing.Color.Red;
			this.AShift3.EventName = "";
			this.AShift3.Location = new System.Drawing.Point(516, 212);
			this.AShift3.Name = "AShift3";
			this.AShift3.Size = new System.Drawing.Size(28, 12);
			this.AShift3.TabIndex = 27;
			this.AShift3.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// AShift2
			// 
			this.AShift2.AllowDrop = true;
			this.AShift2.BackColor = System.Drawing.Color.Red;
			this.AShift2.EventName = "";
			this.AShift2.Location = new System.Drawing.Point(476, 212);
			this.AShift2.Name = "AShift2";
			this.AShift2.Size = new System.Drawing.Size(28, 12);
			this.AShift2.TabIndex = 26;
			this.AShift2.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// AShift1
			// 
			this.AShift1.AllowDrop = true;
			this.AShift1.BackColor = System.Drawing.Color.Red;
			this.AShift1.EventName = "";
			this.AShift1.Location = new System.Drawing.Point(436, 212);
			this.AShift1.Name = "AShift1";
			this.AShift1.Size = new System.Drawing.Size(28, 12);
			this.AShift1.TabIndex = 25;
			this.AShift1.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// userButtonsGroup
			// 
			this.userButtonsGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.userButtonsGroup.Image = ((System.Drawing.Image)(resources.GetObject("userButtonsGroup.Image")));
			this.userButtonsGroup.Location = new System.Drawing.Point(424, 344);
			this.userButtonsGroup.Name = "userButtonsGroup";
			this.userButtonsGroup.Size = new System.Drawing.Size(208, 64);
			this.userButtonsGroup.TabIndex = 24;
			this.userButtonsGroup.TabStop = false;
			// 
			// UserButtonsZoomGroup
			// 
			this.UserButtonsZoomGroup.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.UserButtonsZoomGroup.Image = ((System.Drawing.Image)(resources.GetObject("UserButtonsZoomGroup.Image")));
			this.UserButtonsZoomGroup.Location = new System.Drawing.Point(424, 16);
			this.UserButtonsZoomGroup.Name = "UserButtonsZoomGroup";
			this.UserButtonsZoomGroup.Size = new System.Drawing.Size(209, 248);
			this.UserButtonsZoomGroup.TabIndex = 23;
			this.UserButtonsZoomGroup.TabStop = false;
			// 
			// ABCButton
			// 
			this.ABCButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.ABCButton.Location = new System.Drawing.Point(8, 16);
			this.ABCButton.Name = "ABCButton";
			this.ABCButton.Size = new System.Drawing.Size(56, 23);
			this.ABCButton.TabIndex = 37;
			this.ABCButton.Text = "<abcText>";
			this.ABCButton.Click += new System.EventHandler(this.OnTabButtonClicked);
			// 
			// miscButton
			// 
			this.miscButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.miscButton.Location = new System.Drawing.Point(64, 16);
			this.miscButton.Name = "miscButton";
			this.miscButton.Size = new System.Drawing.Size(112, 23);
			this.miscButton.TabIndex = 38;
			this.miscButton.Text = "<miscText>";
			this.miscButton.Click += new System.EventHandler(this.OnTabButtonClicked);
			// 
			// medButton
			// 
			this.medButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.medButton.Location = new System.Drawing.Point(176, 16);
			this.medButton.Name = "medButton";
			this.medButton.Size = new System.Drawing.Size(96, 23);
			this.medButton.TabIndex = 39;
			this.medButton.Text = "<medicText>";
			this.medButton.Click += new System.EventHandler(this.OnTabButtonClicked);
			// 
			// soundsButton
			// 
			this.soundsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.soundsButton.Location = new System.Drawing.Point(272, 16);
			this.soundsButton.Name = "soundsButton";
			this.soundsButton.TabIndex = 40;
			this.soundsButton.Text = "<soundsText>";
			this.soundsButton.Click += new System.EventHandler(this.OnTabButtonClicked);
			// 
			// dustBinTextLabel
			// 
			this.dustBinTextLabel.Location = new System.Drawing.Point(416, 520);
			this.dustBinTextLabel.Name = "dustBinTextLabel";
			this.dustBinTextLabel.Size = new System.Drawing.Size(104, 56);
			this.dustBinTextLabel.TabIndex = 41;
			this.dustBinTextLabel.Text = "<dustbinText>";
			this.dustBinTextLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// C5
			// 
			this.C5.AllowDrop = true;
			this.C5.BackColor = System.Drawing.Color.Red;
			this.C5.EventName = "";
			this.C5.Location = new System.Drawing.Point(592, 384);
			this.C5.Name = "C5";
			this.C5.Size = new System.Drawing.Size(28, 20);
			this.C5.TabIndex = 51;
			this.C5.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// C4
			// 
			this.C4.AllowDrop = true;
			this.C4.BackColor = System.Drawing.Color.Red;
			this.C4.EventName = "";
			this.C4.Location = new System.Drawing.Point(552, 384);
			this.C4.Name = "C4";
			this.C4.Size = new System.Drawing.Size(28, 20);
			this.C4.TabIndex = 50;
			this.C4.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// C3
			// 
			this.C3.AllowDrop = true;
			this.C3.BackColor = System.Drawing.Color.Red;
			this.C3.EventName = "";
			this.C3.Location = new System.Drawing.Point(516, 384);
			this.C3.Name = "C3";
			this.C3.Size = new System.Drawing.Size(28, 20);
			this.C3.TabIndex = 49;
			this.C3.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// C2
			// 
			this.C2.AllowDrop = true;
			this.C2.BackColor = System.Drawing.Color.Red;
			this.C2.EventName = "";
			this.C2.Location = new System.Drawing.Point(476, 384);
			this.C2.Name = "C2";
			this.C2.Size = new System.Drawing.Size(28, 20);
			this.C2.TabIndex = 48;
			this.C2.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// C1
			// 
			this.C1.AllowDrop = true;
			this.C1.BackColor = System.Drawing.Color.Red;
			this.C1.EventName = "";
			this.C1.Location = new System.Drawing.Point(436, 384);
			this.C1.Name = "C1";
			this.C1.Size = new System.Drawing.Size(28, 20);
			this.C1.TabIndex = 47;
			this.C1.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// CShift5
			// 
			this.CShift5.AllowDrop = true;
			this.CShift5.BackColor = System.Drawing.Color.Red;
			this.CShift5.EventName = "";
			this.CShift5.Location = new System.Drawing.Point(592, 352);
			this.CShift5.Name = "CShift5";
			this.CShift5.Size = new System.Drawing.Size(28, 16);
			this.CShift5.TabIndex = 46;
			this.CShift5.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// CShift4
			// 
			this.CShift4.AllowDrop = true;
			this.CShift4.BackColor = System.Drawing.Color.Red;
			this.CShift4.EventName = "";
			this.CShift4.Location = new System.Drawing.Point(552, 352);
			this.CShift4.Name = "CShift4";
			this.CShift4.Size = new System.Drawing.Size(28, 16);
			this.CShift4.TabIndex = 45;
			this.CShift4.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// CShift3
			// 
			this.CShift3.AllowDrop = true;
			this.CShift3.BackColor = System.Drawing.Color.Red;
			this.CShift3.EventName = "";
			this.CShift3.Location = new System.Drawing.Point(516, 352);
			this.CShift3.Name = "CShift3";
			this.CShift3.Size = new System.Drawing.Size(28, 16);
			this.CShift3.TabIndex = 44;
			this.CShift3.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// CShift2
			// 
			this.CShift2.AllowDrop = true;
			this.CShift2.BackColor = System.Drawing.Color.Red;
			this.CShift2.EventName = "";
			this.CShift2.Location = new System.Drawing.Point(476, 352);
			this.CShift2.Name = "CShift2";
			this.CShift2.Size = new System.Drawing.Size(28, 16);
			this.CShift2.TabIndex = 43;
			this.CShift2.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// CShift1
			// 
			this.CShift1.AllowDrop = true;
			this.CShift1.BackColor = System.Drawing.Color.Red;
			this.CShift1.EventName = "";
			this.CShift1.Location = new System.Drawing.Point(436, 352);
			this.CShift1.Name = "CShift1";
			this.CShift1.Size = new System.Drawing.Size(28, 16);
			this.CShift1.TabIndex = 42;
			this.CShift1.UsedFont = new System.Drawing.Font("tahoma", 7F);
			// 
			// cardiacLabel
			// 
			this.cardiacLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cardiacLabel.Location = new System.Drawing.Point(480, 324);
			this.cardiacLabel.Name = "cardiacLabel";
			this.cardiacLabel.Size = new System.Drawing.Size(128, 20);
			this.cardiacLabel.TabIndex = 52;
			this.cardiacLabel.Text = "<cardiacLabelText>";
			this.cardiacLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// airwayLabel
			// 
			this.airwayLabel.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.airwayLabel.Location = new System.Drawing.Point(480, 180);
			this.airwayLabel.Name = "airwayLabel";
			this.airwayLabel.Size = new System.Drawing.Size(132, 20);
			this.airwayLabel.TabIndex = 53;
			this.airwayLabel.Text = "<airwayLabelText>";
			this.airwayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(572, 596);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 54;
			this.cancelButton.Text = "Cancel";
			// 
			// remoteDescriptionLabel
			// 
			this.remoteDescriptionLabel.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.remoteDescriptionLabel.Location = new System.Drawing.Point(380, 24);
			this.remoteDescriptionLabel.Name = "remoteDescriptionLabel";
			this.remoteDescriptionLabel.Size = new System.Drawing.Size(188, 108);
			this.remoteDescriptionLabel.TabIndex = 55;
			this.remoteDescriptionLabel.Text = "<remoteDescription>";
			this.remoteDescriptionLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// RemoteControlSetup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(220)));
			this.ClientSize = new System.Drawing.Size(656, 629);
			this.Controls.Add(this.remoteDescriptionLabel);
			this.Controls.Add(this.cardiacLabel);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.airwayLabel);
			this.Controls.Add(this.C5);
			this.Controls.Add(this.C4);
			this.Controls.Add(this.C3);
			this.Controls.Add(this.C2);
			this.Controls.Add(this.C1);
			this.Controls.Add(this.CShift5);
			this.Controls.Add(this.CShift4);
			this.Controls.Add(this.CShift3);
			this.Controls.Add(this.CShift2);
			this.Controls.Add(this.CShift1);
			this.Controls.Add(this.dustBinTextLabel);
			this.Controls.Add(this.soundsButton);
			this.Controls.Add(this.miscButton);
			this.Controls.Add(this.medButton);
			this.Controls.Add(this.ABCButton);
			this.Controls.Add(this.dustbinLabel);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.A5);
			this.Controls.Add(this.A4);
			this.Controls.Add(this.A3);
			this.Controls.Add(this.A2);
			this.Controls.Add(this.A1);
			this.Controls.Add(this.AShift5);
			this.Controls.Add(this.AShift4);
			this.Controls.Add(this.AShift3);
			this.Controls.Add(this.AShift2);
			this.Controls.Add(this.AShift1);
			this.Controls.Add(this.UserButtonsZoomGroup);
			this.Controls.Add(this.userButtonsGroup);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "RemoteControlSetup";
			this.Text = "<configureRemoteControlDialogText>";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Display a TreeView; hide all others.
		/// </summary>
		/// <param name="tv">The TreeView to display.</param>
		private void showTree(TreeView tv)
		{
			// Every TreeView on the form is hidden, then only the requested one is shown again.
			foreach (System.Windows.Forms.Control comp in this.Controls)
			{
				if (comp is TreeView)
				{
					comp.Hide();
				}
			}
			tv.Show();
		}

		/// <summary>
		/// The ok button has been clicked. This method saves the buttons of the remote to the remote.xml file
		/// in the temp folder and copies the sounds used on the remote to the temporary sounds folder.
		/// </summary>
		/// <param name="sender">The ok button</param>
		/// <param name="e">The event arguments</param>
		private void OnOkClicked(object sender, EventArgs e)
		{
			string tmpNr = Params.GetTempNumber();
			ScenEdit editor = ScenEdit.Get();
			try
			{
				// A remote file name made from the temp number is created on first save and kept
				// for later saves and loads.
				if (Params.loadedRemoteIniFile.Equals(""))
				{
					Params.loadedRemoteIniFile = tmpNr+"remote.xml";
				}
				XMLRemoteControl.SaveRemoteControlToXMLFile(Params.GetTempURL()+Params.loadedRemoteIniFile,buttonTable);
				// The list of sounds is read back from the file just written, not from the
				// hotspots.
				IList sounds = XMLRemoteControl.GetUsedSoundsOnRemoteControl(Params.GetTempURL()+Params.loadedRemoteIniFile);
				foreach(string soundfile in sounds)
				{
					string source = Params.SOUNDS_DIR + soundfile + ".wav";
					string dest = Params.SOUNDS_DIR_TEMP + soundfile + ".wav";
					try
					{
						// With overwrite false, File.Copy throws an IOException both when the
						// source is missing and when the file is already in the temp sounds
						// folder, so both cases reach this catch and the loop goes on.
						File.Copy(source, dest, false);
					}
					catch (IOException)
					{
						Params.dbPriOut("Could not find sound file \"" + soundfile + ".wav\" in sounds folder", (int)Severity.MESSAGE_ERROR);
					}
				}

			}
			catch (Exception ex)
			{
				// A failed save is shown in the editor status and logged, but the dialog still
				// closes with OK.
				editor.DisplayStatus(Params.resTranslate("UnableStoreRemButtTabText"));
				Params.dbPriOut("Error writing remote.xml file.", (int)Severity.MESSAGE_WARNING);
				Params.log(DateTime.Now.ToString() + " (RemoteControlSetup.cs) OnOKExit(object, EventArgs): Error serializing Remote Control in XML format to temporary directory.");
				Params.log("    "+ex.Message);
			}
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// One of the tabsetbuttons has been clicked.
		/// </summary>
		/// <param name="sender">A Tabbutotn</param>
		/// <param name="e">Event arguments</param>
		private void OnTabButtonClicked(object sender, EventArgs e)
		{
			foreach (System.Windows.Forms.Control comp in this.Controls)
			{
				if (comp is TabStyleButton)
				{
					// The clicked tab shows its tree and is marked selected; all other tab buttons
					// are unselected, and each is invalidated so it repaints. Any name other than
					// the first three shows the sounds tree.
					if (comp == sender)
					{
						string senderName = ((Button)comp).Name;
						if (senderName.Equals("ABCTabButton"))
						{
							showTree(ABCTree);
						}
						else if (senderName.Equals("miscTabButton"))
						{
							showTree(MiscTree);
						} 
						else if (senderName.Equals("medicTabButton"))
						{
							showTree(MedicTree);
						}
						else
						{
							showTree(SoundsTree);
						}
						((TabStyleButton)comp).IsSelected = true;
						comp.Invalidate();
					}
					else
					{
						((TabStyleButton)comp).IsSelected = false;
						comp.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are released when disposing is true; the base class handles
			// the rest.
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
		/// Translate all the controls on this form
		/// </summary>
		private void translate()
		{
			// The resource keys match the placeholder texts set in the designer.
			this.Text = Params.resTranslate("configureRemoteControlDialogText");
			airwayLabel.Text = Params.resTranslate("airwayLabelText");
			cardiacLabel.Text = Params.resTranslate("cardiacLabelText");
			dustBinTextLabel.Text = Params.resTranslate("dustbinText");
			ABCTabButton.Text = Params.resTranslate("abcText");
			miscTabButton.Text = Params.resTranslate("miscText");
			medicTabButton.Text = Params.resTranslate("medicText");
			soundsTabButton.Text = Params.resTranslate("soundsText");
			remoteDescriptionLabel.Text = Params.resTranslate("remoteDescription");
		}

		/// <summary>
		/// Maps hotspot names to language-independent event names; it is what OK writes to the
		/// remote XML file.
		/// </summary>
		private Hashtable buttonTable;

		/// <summary>
		/// Array of sounds with their file name as contents
		/// </summary>
		public string[] UsedSounds
		{
			get
			{
				System.Collections.ArrayList nodes = new ArrayList();
				foreach (System.Windows.Forms.Control comp in this.Controls)
				{
					if (comp is HSpot)
					{
						// Hotspots whose event starts with "ABC", "MIS" or "MED" are skipped;
						// every other event name, including the empty one of an unbound hotspot,
						// is collected.
						if (((HSpot)comp).EventName.StartsWith("ABC"))
						{
						}
						else if (((HSpot)comp).EventName.StartsWith("MIS"))
						{
						}
						else if (((HSpot)comp).EventName.StartsWith("MED"))
						{
						}
						else
						{
							nodes.Add(((HSpot)comp).EventName);
						}
					}
				}
				int i = 0;
				// Copies the collected names into an array in the order the hotspots appear in the
				// form's controls.
				string[] ret = new string[nodes.Count];
				// get list of files.
				foreach (string s in nodes)
				{
					ret[i++] = s;
				}
				return ret;
			}
		}

		#region MemberVariables
		/// <summary>
		/// Tree and node under the last mouse press, set by TreeView_MouseDown and read by
		/// OnItemDrag to choose the payload and its prefix.
		/// </summary>
		private System.Windows.Forms.TreeView contextTree;
		private MyTreeNode2 contextNode;

		#endregion

	}
}
