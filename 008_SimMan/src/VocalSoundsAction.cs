/*
 * Edits a scenario action that plays one vocal sound, chosen from .wav or .voc files kept in a
 * temporary sound folder. The constructor creates that folder and sets up a file watcher on the
 * sounds directory. Load builds a grid bound to a list of SoundItem rows, fills it from the temp
 * folder and refreshes it whenever the watcher fires. When one row gets a play type other than "No
 * Change", the list-changed handler greys out and resets every other row. Favourites are kept in
 * an XML file in the local profile and mirrored into a starred-sounds folder. UnPackAttributes
 * reads "name;repeat;interval" strings, while getAttributes, writeToUnifiedFormat and
 * getIdentification build their output from the single active row.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
using ManikinCapabilitiesHelperCsNet;
using Zalrevel.ScenarioFileLib;
using SimMan.midero_common_scenario_files;
using ObsaVex;


namespace SimMan
{
	/// <summary>
	/// Scenario action that plays a vocal sound.
	/// </summary>
	 	public class VocalSoundsAction : SimMan.ScenarioElement
	{	
		/// <summary>
		/// Reports file and directory name changes under Params.SOUNDS_DIR, including
		/// subdirectories. Its handlers reload the rows from the temp folder. It only raises events
		/// once InitializeCustomLayout enables it.
		/// </summary>
		System.IO.FileSystemWatcher watcher;
		private OpenFileDialog openFileDialog1;
		private Button browseButton;
		/// <summary>
		/// Sound base name used by getAttributes, getIdentification and onExit. A single space " "
		/// marks "no file selected", as SetSelectedPathUsingTmpFile sets it for an empty name.
		/// </summary>
		private string selectedPath = "";
		/// <summary>
		/// selectedPath as it stood after UnPackAttributes. onExit skips copying the sound when
		/// selectedPath still equals it.
		/// </summary>
		private string previousActionSound = "";
		private System.Windows.Forms.DataGridView SoundsGridView;
		/// <summary>
		/// Data source of SoundsGridView. SoundItem raises PropertyChanged, so editing any bound
		/// property raises ListChanged here and runs sounds_ListChanged.
		/// </summary>
		private BindingList<SoundItem> sounds = new BindingList<SoundItem>();
		private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn = new DataGridViewTextBoxColumn();
		private System.Windows.Forms.DataGridViewComboBoxColumn playColumn = new DataGridViewComboBoxColumn();
		private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn repeatColumn = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
		private DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn intervalColumn = new DataGridViewNumericUpDownElements.DataGridViewNumericUpDownColumn();
		private DataGridViewImageColumn starColumn = new DataGridViewImageColumn();
		private Button AddStarredSoundsButton;
		/// <summary>
		/// CellClick and updateStarredItems compare StarIcon by reference, so a row's icon must be
		/// one of these two instances.
		/// </summary>
		private Icon starredIcon = midero_common_scenario_files.IconResources.Starred;
		private Icon unStarredIcon = midero_common_scenario_files.IconResources.Unstarred;
        private Label DataGridViewLabel;
		private Label OneSoundOnlyLabel;
		private CheckBox StopSoundCheckBox;
		private string soundVS; // Vital sim sound - if this action uses a sound from vital sim, it is stored here and later used in :: writeToUnifiedFormat

		/// <summary>
		/// InitializeComponent must run before the text assignments below, because it creates the
		/// buttons, labels and checkbox. The temp folder is created before Load lists its files.
		/// </summary>
		public VocalSoundsAction()
		{
			watcher = new System.IO.FileSystemWatcher();
			watcher.Path = Params.SOUNDS_DIR;
			watcher.NotifyFilter = NotifyFilters.DirectoryName| NotifyFilters.FileName;
			watcher.IncludeSubdirectories = true;
			// With SynchronizingObject set, watcher events are marshalled onto this form's UI
			// thread, so the handlers can touch the grid directly.
			watcher.SynchronizingObject = this;
			// CreateDirectory does nothing if the folder already exists.
			Directory.CreateDirectory(Params.SOUNDS_DIR_TEMP);

			InitializeComponent();

			AdjustLayout();
			InitializeCustomLayout();
			InitializeEventHandlers();

			this.browseButton.Text = Params.resTranslate("vocalAddSoundText"); 
			this.AddStarredSoundsButton.Text = Params.resTranslate("vocalAddFavoritesText");
			this.DataGridViewLabel.Text = Params.resTranslate("vocalSoundsHeaderLabelText");
			this.OneSoundOnlyLabel.Text = Params.resTranslate("OneSoundsOnlyLabelText");
			this.Text = Params.resTranslate("titleVocalSoundsText"); 
			this.OKButton.Text = Params.resTranslate("labelOkText"); 
			this.theCancelButton.Text = Params.resTranslate("labelCancelText");
			this.StopSoundCheckBox.Text = Params.resTranslate("VocalStopSoundCheckBoxText");
		}

		/// <summary>
		/// Columns are added by hand because AutoGenerateColumns is off. The order they are added
		/// in matters: CellClick treats column index 4 as the star column,
		/// CurrentCellDirtyStateChanged treats index 1 as the play column, and enableRow reads
		/// Cells[2] as the repeat count.
		/// </summary>
		private void VocalSoundsAction_Load(object sender, System.EventArgs e)
		{
			this.SoundsGridView.AutoGenerateColumns = false;
			this.SoundsGridView.RowHeadersVisible = false;
			this.SoundsGridView.AllowUserToResizeRows = false;
			this.SoundsGridView.AllowUserToResizeColumns = true;
			this.SoundsGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.SoundsGridView.BackgroundColor = Color.White;
			// Combobox and numeric edits are committed straight away so that the bound SoundItem,
			// and therefore sounds_ListChanged, sees a change without the user leaving the cell.
			this.SoundsGridView.CurrentCellDirtyStateChanged += new System.EventHandler(this.SoundsGridView_CurrentCellDirtyStateChanged);
			this.SoundsGridView.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.SoundsGridView_EditingControlShowing);

			// Create columns
			nameColumn.DataPropertyName = "FileName";
			nameColumn.HeaderText = Params.resTranslate("VocalNameColumnText");
			nameColumn.ReadOnly = true;
			nameColumn.FillWeight = 300;

			playColumn.FlatStyle = FlatStyle.Flat;
			playColumn.DataPropertyName = "SoundPlay";
			playColumn.HeaderText = Params.resTranslate("VocalPlayColumnText");
			playColumn.FillWeight = 120;
			// The combobox items are translated texts, but SoundItem stores the untranslated
			// PlayType constants. CellValueChanged maps a chosen text back to its constant,
			// CellFormatting maps it forward for display, and DataError swallows the mismatch.
			playColumn.Name = "PlayColumn";

			//Noe du gjoer her kan endres i fremtiden
			//This is a hardcode for now
			playColumn.Items.AddRange(
				SapsCommonResources.Translator.gettextTranslate(PlayType.Start.ToString(), false),
				SapsCommonResources.Translator.gettextTranslate(PlayType.Loop.ToString(), false),
				SapsCommonResources.Translator.gettextTranslate(PlayType.NoChange.ToString(), false));

			repeatColumn.DataPropertyName = "SoundRepeat";
			repeatColumn.HeaderText = Params.resTranslate("VocalRepeatColumnText");
			repeatColumn.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			// Keeps the repeat count at one or more.
			repeatColumn.Minimum = 1;

			intervalColumn.DataPropertyName = "SoundInterval";
			intervalColumn.HeaderText = Params.resTranslate("VocalIntervalColumnText");
			intervalColumn.CellTemplate.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
			starColumn.HeaderText = Params.resTranslate("VocalFavoritesColumnText");
			starColumn.ValuesAreIcons = true;
			starColumn.DataPropertyName = "StarIcon";
			starColumn.ImageLayout = DataGridViewImageCellLayout.Normal;
			starColumn.Width = 80;

			SoundsGridView.CellClick += new DataGridViewCellEventHandler(SoundsGridView_CellClick);

			// Add columns
			SoundsGridView.Columns.Add(nameColumn);
			SoundsGridView.Columns.Add(playColumn);
			SoundsGridView.Columns.Add(repeatColumn);
			SoundsGridView.Columns.Add(intervalColumn);
			SoundsGridView.Columns.Add(starColumn);

			// Add rows
			SoundsGridView.DataSource = sounds;
			// Subscribed before the first fill, so each row added by loadCurrentEditSounds already
			// goes through the one-active-row rule.
			sounds.ListChanged += new ListChangedEventHandler(sounds_ListChanged);
			loadCurrentEditSounds();
			ApplyStarsToCurrentItems();

			// UnPackAttributes may have checked the box before Load ran. The handler is called
			// again so that rows added just now are also reset and greyed.
			if (StopSoundCheckBox.Checked)
				StopSoundCheckBox_CheckedChanged(null, null);

			SoundsGridView.CellFormatting += SoundsGridView_CellFormatting;
			SoundsGridView.CellValueChanged += SoundsGridView_CellValueChanged;
			SoundsGridView.DataError += SoundsGridView_DataError;
		}

		/// <summary>
		/// Cancels the error raised when a play cell's stored value is not one of the combobox's
		/// translated items.
		/// </summary>
		private void SoundsGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
			if (SoundsGridView.Columns[e.ColumnIndex].Name.Equals("PlayColumn"))
				e.Cancel = true;
		}

		/// <summary>
		/// Turns the translated text picked in the play combobox back into its PlayType constant,
		/// so SoundItem.SoundPlay holds "Start", "Loop" or "No Change". For example, picking the
		/// translation of Loop stores "Loop". CommitEdit then pushes the value into the bound item.
		/// </summary>
		private void SoundsGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			if (SoundsGridView.Columns[e.ColumnIndex].Name.Equals("PlayColumn"))
			{
				if (SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == SapsCommonResources.Translator.gettextTranslate(PlayType.Loop.ToString(), false))
					SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = PlayType.Loop.ToString();

				if (SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == SapsCommonResources.Translator.gettextTranslate(PlayType.NoChange.ToString(), false))
					SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = PlayType.NoChange.ToString();

				if (SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString() == SapsCommonResources.Translator.gettextTranslate(PlayType.Start.ToString(), false))
					SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = PlayType.Start.ToString();

				SoundsGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
			}
		}

		/// <summary>
		/// Shows the translation of the stored constant, so the user never sees the raw value.
		/// </summary>
		private void SoundsGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (SoundsGridView.Columns[e.ColumnIndex].Name.Equals("PlayColumn"))
				e.Value = SapsCommonResources.Translator.gettextTranslate(SoundsGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), false);
		}

		/// <summary>
		/// Adds one row for each file in the temp folder ending in .wav or .voc, ignoring case. New
		/// rows default to No Change, repeat 1, interval 5 and unstarred. Because addOrReplaceSound
		/// is called with replace false, rows already listed keep their settings on reload. A .wav
		/// and a .voc with the same base name give a single row.
		/// </summary>
		private void loadCurrentEditSounds()
		{
			string[] wildCards = { "*.*" };
			string[] allowedFileExtensions = { "*.wav", "*.voc" };
			
			foreach (string wildCard in wildCards)
			{
				string[] directoryEntries = Directory.GetFiles(Params.SOUNDS_DIR_TEMP, wildCard);
				foreach (string de in directoryEntries)
				{
					bool endsWithBadFileExtension = false;
					foreach (string fileExtension in allowedFileExtensions)
					{
						string ext = fileExtension;
						// "*.wav" becomes ".WAV", and it is matched against the upper-cased full
						// path, so "x.Wav" counts.
						if (ext.StartsWith("*"))
							ext = ext.Substring(1);
						ext = ext.ToUpper();
						if (de.ToUpper().EndsWith(ext))
							endsWithBadFileExtension = true;
					}

					if (endsWithBadFileExtension)
					{
					
						string filename = Path.GetFileName(de);
						// Rows use the base name without extension. Starred lists and the
						// temp-file checks elsewhere append ".wav" or ".voc" to it.
						filename = Path.GetFileNameWithoutExtension(de);
						addOrReplaceSound(new SoundItem(filename, PlayType.NoChange, 1, 5, unStarredIcon), false);
					}
				}
			}
		}

		private void SoundsGridView_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// RowIndex >= 0 leaves out header clicks. Setting StarredChanged makes
			// updateStarredItems write only rows toggled in this session.
			if (e.ColumnIndex == 4 && e.RowIndex >= 0) // Star column
			{
				if (sounds[e.RowIndex].StarIcon == starredIcon)
					sounds[e.RowIndex].StarIcon = unStarredIcon;
				else
					sounds[e.RowIndex].StarIcon = starredIcon;
				sounds[e.RowIndex].StarredChanged = true;
			}
		}

		private void SoundsGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
		{
			// Get the current cell 
			if (SoundsGridView.CurrentCell.ColumnIndex == 1)
				SoundsGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// For the repeat column, every text change in the editing control is committed, so each
		/// typed digit updates the row. That matters because a Start row unlocks its interval cell
		/// once repeat goes above 1. The handler is removed before it is added because the grid
		/// reuses editing controls, and this avoids stacking duplicate handlers.
		/// </summary>
		private void SoundsGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
		{
			// Detect when the cell is changed from a combobox...
			if(SoundsGridView.CurrentCell.OwningColumn == repeatColumn)
			{
				// Remove an existing event-handler (just to be sure'
				Control vs = e.Control;
				vs.TextChanged -= new EventHandler( EditingControl_TextChanged );

				// Add the event handler
				vs.TextChanged += new EventHandler( EditingControl_TextChanged ); 
			}
		}

		private void EditingControl_TextChanged(object sender, EventArgs e)
		{
			SoundsGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
		}

		/// <summary>
		/// Keeps at most one active row. If the changed row has a play type other than No Change,
		/// that row is enabled and every other row is disabled, and disableRow also sets those rows
		/// to No Change. For example, with rows A, B, C, setting B to Loop resets A and C and greys
		/// them out, and locks B's repeat cell. Those nested resets raise ListChanged again with No
		/// Change, but B is still active, so nothing is re-enabled.
		/// </summary>
		private void sounds_ListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemDeleted)
				return;

			if (e.NewIndex > sounds.Count -1) // A new, unfilled SoundItem has a FileName == "", and that is just discarded if screen is exited in a normal save way.
				return;

			string playType = sounds[e.NewIndex].SoundPlay;

			foreach (DataGridViewRow r in SoundsGridView.Rows)
			{
				// Checks both the constant and its translation, because the cell may still hold
				// the translated text before CellValueChanged maps it.
				if(playType != PlayType.NoChange && playType != SapsCommonResources.Translator.gettextTranslate(PlayType.NoChange, false))
				{
					if(r.Index == e.NewIndex)
						enableRow(e.NewIndex, playType);
					else
						disableRow(r.Index);
				}
			}

			// Check if all rows has NoChange as playType
			if(playType == PlayType.NoChange || playType == SapsCommonResources.Translator.gettextTranslate(PlayType.NoChange, false))
			{
				// A row set back to No Change re-enables every row only when no other row is
				// active, which happens when the last active row is cleared.
				bool anyRowsEnabled = false;

				for (int i = 0; i < sounds.Count; i++)
				{
					SoundItem row = sounds[i];
					if (i != e.NewIndex)
					{
						string pt = row.SoundPlay;
						if (pt != PlayType.NoChange && pt != SapsCommonResources.Translator.gettextTranslate(PlayType.NoChange, false))
						{
							anyRowsEnabled = true;
							break;
						}
					}
				}
				// All rows is disabled, enable all again
				if (!anyRowsEnabled)
				{
					foreach (DataGridViewRow r in SoundsGridView.Rows)
						enableRow(r.Index, playType);
				}
			}
		}

		/// <summary>
		/// Does nothing while the stop checkbox is checked, so no row can become active then.
		/// Otherwise it restores normal colours, makes every cell except the name editable, and
		/// locks cells by play type: Loop locks repeat, NoChange locks repeat and interval, and
		/// Start locks interval unless repeat is above 1. For example, Start with repeat 3 leaves
		/// interval editable, but repeat 1 locks it.
		/// </summary>
		private void enableRow(int rowIndex, string playType)
		{
			if (StopSoundCheckBox.Checked) return;

			DataGridViewRow dataRow = SoundsGridView.Rows[rowIndex];
			foreach (DataGridViewCell cell in dataRow.Cells)
			{
				cell.Style.BackColor = System.Drawing.Color.White;
				cell.Style.ForeColor = System.Drawing.Color.Black;
				cell.Style.SelectionBackColor = System.Drawing.Color.FromArgb(51, 153, 255);
				if (cell.OwningColumn != nameColumn)
					cell.ReadOnly = false;

				// Row is enabled, lets disable any cells in the row
				DataGridViewColumn cellToDisable = null;
				DataGridViewColumn cellToDisable2 = null;
				if (playType == PlayType.Loop)
				{
					cellToDisable = repeatColumn;
				}
				if (playType == PlayType.Start)
				{
					cellToDisable = intervalColumn;
					// Cells[2] is the repeat column, going by the order in which columns are
					// added.
					if ((int)dataRow.Cells[2].Value > 1)
						cellToDisable = null;

				}

				else if (playType == PlayType.NoChange)
				{
					cellToDisable = intervalColumn;
					cellToDisable2 = repeatColumn;
				}

				if (cell.OwningColumn == cellToDisable || cell.OwningColumn == cellToDisable2)
				{
					cell.Style.BackColor = System.Drawing.Color.LightGray;
					cell.Style.ForeColor = System.Drawing.Color.Gray;
					cell.Style.SelectionBackColor = System.Drawing.Color.LightGray;
					cell.ReadOnly = true;
				}
			}
		}

		/// <summary>
		/// Greys out and locks every cell except the star column, so favourites can still be
		/// toggled. It also forces the row's play type to No Change, which raises ListChanged for
		/// that row.
		/// </summary>
		private void disableRow(int rowIndex)
		{
			foreach (DataGridViewCell cell in SoundsGridView.Rows[rowIndex].Cells)
			{
				if (cell.OwningColumn != starColumn)
				{
					sounds[cell.RowIndex].SoundPlay = PlayType.NoChange;
					cell.Style.BackColor = System.Drawing.Color.LightGray;
					cell.Style.ForeColor = System.Drawing.Color.Gray;
					cell.Style.SelectionBackColor = System.Drawing.Color.LightGray;
					cell.ReadOnly = true;
				}
			}
		}

		/// <summary>
		/// Returns the first row whose play type is not the exact "No Change" constant, or null
		/// when every row is inactive. Since sounds_ListChanged disables the other rows, this is
		/// the action's sound.
		/// </summary>
		private SoundItem getChangedSoundItem()
		{
			foreach (SoundItem row in sounds)
			{
				if (row.SoundPlay != PlayType.NoChange)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Linear search by base name; returns the first match or null.
		/// </summary>
		private SoundItem getSoundItemFromFileName(String fileName)
		{
			foreach (SoundItem row in sounds)
			{
				if(row.FileName == fileName)
					return row;
			}
			return null;
		}

		/// <summary>
		/// Uses the base name to avoid duplicates. With replace true the new item takes the old
		/// one's index, so UnPackAttributes' parsed settings win. With replace false an existing
		/// row is left untouched. Replacing raises ItemDeleted, which sounds_ListChanged ignores,
		/// and then ItemAdded.
		/// </summary>
		private void addOrReplaceSound(SoundItem soundItem, bool replace)
		{
			SoundItem existingSoundItem = getSoundItemFromFileName(soundItem.FileName);
			// Filename is found in SoundItems list, replace at the same index
			if (existingSoundItem != null)
			{
				if (replace)
				{
					int index = sounds.IndexOf(existingSoundItem);
					sounds.Remove(existingSoundItem);
					sounds.Insert(index, soundItem);
				}
			}
			// Filename is not already in SoundItems list, just add
			else
				sounds.Add(soundItem);
		}

		/// <summary>
		/// Rereads the favourites file and sets each row's icon by whether its base name is listed.
		/// StarredChanged is left as it is.
		/// </summary>
		private void ApplyStarsToCurrentItems()
		{
			StarredItems starredItems = loadStarredItems();
			foreach (SoundItem row in sounds)
			{
				if (starredItems.starredItems.Contains(row.FileName))
					row.StarIcon = starredIcon;
				else
					row.StarIcon = unStarredIcon;

			}
		}

		/// <summary>
		/// Copies each favourite's .wav and .voc from the starred folder into the temp folder.
		/// Existing temp files are not overwritten, and copy errors are ignored.
		/// </summary>
		private void copyStarredItemsIntoCurrentEdit()
		{
			StarredItems starred = loadStarredItems();
			foreach (string fileName in starred.starredItems)
			{
				// LastIndexOf gives -1 when there is no separator, so Substring(0) keeps the whole
				// name.
				string filenameOnly = fileName.Substring(fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				if (File.Exists(Params.STARRED_SOUNDS_DIR + filenameOnly + ".wav"))
				{
					try{ 
						File.Copy(Params.STARRED_SOUNDS_DIR + filenameOnly + ".wav", Params.SOUNDS_DIR_TEMP + filenameOnly + ".wav", false); 
					}
					catch (Exception){}
				}
				if (File.Exists(Params.STARRED_SOUNDS_DIR + filenameOnly + ".voc"))
				{
					try{ 
						File.Copy(Params.STARRED_SOUNDS_DIR + filenameOnly + ".voc", Params.SOUNDS_DIR_TEMP + filenameOnly + ".voc", false); 
					}
					catch (Exception){}
				}
			}
		}

		/// <summary>
		/// Any failure while reading favoriteVocalSounds.xml, such as a missing file or bad XML,
		/// gives an empty list, so callers never get null.
		/// </summary>
		private StarredItems loadStarredItems()
		{
			XmlFileSerializer<StarredItems> serializer = new XmlFileSerializer<StarredItems>();

			StarredItems starredItems = null;
			try {	starredItems = serializer.Deserialize(FolderManager.get().getLocalProfilesDirectory() +  @"\favoriteVocalSounds.xml");} catch (Exception){}
			if (starredItems == null)
				starredItems = new StarredItems();
			return starredItems;
		}

		/// <summary>
		/// Merges only rows toggled in this session into the stored list. Favourites for files not
		/// in the grid therefore stay listed. Afterwards the list is saved and the starred folder
		/// is synced.
		/// </summary>
		private void updateStarredItems()
		{
			XmlFileSerializer<StarredItems> serializer = new XmlFileSerializer<StarredItems>();
			// Get the list of starred items
			StarredItems starredItems = null;
			starredItems = loadStarredItems();

			// Get only the items with starChanged = true
			foreach (SoundItem row in sounds)
			{
				if (row.StarredChanged)
				{
					string filenameOnly = row.FileName;
					if (row.StarIcon == starredIcon)
					{
						if (!starredItems.starredItems.Contains(filenameOnly))
							starredItems.starredItems.Add(filenameOnly);
					}
					else if (starredItems.starredItems.Contains(filenameOnly))
						starredItems.starredItems.Remove(filenameOnly);
				}
			}

			// Save the updated starred items
			serializer.Serialize(FolderManager.get().getLocalProfilesDirectory() + @"\favoriteVocalSounds.xml", starredItems);

			maintainStarredItemsFolder();
		}

		// Make sure starred items folder is populated and does not contain any superflous items
		private void maintainStarredItemsFolder()
		{
			// Copies each favourite from the temp folder into the starred folder, overwriting.
			// Then it deletes every file in the starred folder whose base name is not listed. For
			// example, if the list is ["a"] and the folder holds a.wav and b.voc, b.voc is
			// deleted. Errors on single files are ignored.
			StarredItems starred = loadStarredItems();

			if (!Directory.Exists(Params.STARRED_SOUNDS_DIR))
				Directory.CreateDirectory(Params.STARRED_SOUNDS_DIR);

			// Copy/update any starred item files to the starred folder 
			foreach (string fileName in starred.starredItems)
			{	
				// for the .wav files
				if (File.Exists(Params.SOUNDS_DIR_TEMP + fileName + ".wav"))
				{
					try{
						File.Copy(Params.SOUNDS_DIR_TEMP + fileName + ".wav", Params.STARRED_SOUNDS_DIR + fileName + ".wav", true);
					}catch (Exception){}
				}
				// for the .voc files 
				if (File.Exists(Params.SOUNDS_DIR_TEMP + fileName + ".voc"))
				{
					try{
						File.Copy(Params.SOUNDS_DIR_TEMP + fileName + ".voc", Params.STARRED_SOUNDS_DIR + fileName + ".voc", true);
					}catch (Exception){}
				}
			}
			// Remove the files not starred
			String[] wildCards = { "*.*"};
			foreach (string wildCard in wildCards)
			{
				string[] directoryEntries = Directory.GetFiles(Params.STARRED_SOUNDS_DIR, wildCard);
				foreach (string fileName in directoryEntries)
				{
					string shortFileName = Path.GetFileNameWithoutExtension(fileName);

					if (!starred.starredItems.Contains(shortFileName))
					{
						try{
							File.Delete(fileName);
						}catch (Exception){}
					}
				}
			}
		}

		// Add starred sounds to the viewed items, from starred directory
		private void AddStarredSoundsButton_Click(object sender, EventArgs e)
		{
			// Files are copied first so the reload finds them. Stars are applied last so the new
			// rows show filled stars.
			copyStarredItemsIntoCurrentEdit();
			loadCurrentEditSounds();
			ApplyStarsToCurrentItems();
		}

		/// <summary>
		/// If the watcher cannot be started, the error is logged and the form carries on without
		/// live reloads.
		/// </summary>
		private void InitializeCustomLayout()
		{
			try
			{
				watcher.Changed +=	new FileSystemEventHandler(OnChanged);
				watcher.Created +=	new FileSystemEventHandler(OnChanged);
				watcher.Deleted +=	new FileSystemEventHandler(OnChanged);
				watcher.Renamed +=	new RenamedEventHandler(OnRenamed);
				watcher.EnableRaisingEvents = true;
			}
			catch (Exception e)
			{
				Params.log(System.DateTime.Now.ToString() + " (VocalSoundsAction.cs) InitializeCustomLayout() : error loading vocal sounds from file " + Params.UserBase + Params.SOUNDS_DIR + ". Message is ");
				Params.log("    " + e.Message);
			}
		}

		private void InitializeEventHandlers()
		{
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged (e);
		}

		private void noSoundsFound()
		{
			this.OKButton.Enabled = false;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && watcher != null )
			{
				watcher.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Designer layout. contentPanel, bottomPanel, OKButton and the time up-downs come from
		/// ScenarioElement. Here the Load, browse, favourites and stop-checkbox handlers are wired.
		/// Each SuspendLayout and BeginInit is paired with a ResumeLayout or EndInit at the end.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VocalSoundsAction));
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.browseButton = new System.Windows.Forms.Button();
			this.SoundsGridView = new System.Windows.Forms.DataGridView();
			this.AddStarredSoundsButton = new System.Windows.Forms.Button();
			this.DataGridViewLabel = new System.Windows.Forms.Label();
			this.OneSoundOnlyLabel = new System.Windows.Forms.Label();
			this.StopSoundCheckBox = new System.Windows.Forms.CheckBox();
			this.contentPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			this.performWhenPanel.SuspendLayout();
			this.grpPerformWhen.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).BeginInit();
			this.OKCancelPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.SoundsGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// contentPanel
			// 
			this.contentPanel.Controls.Add(this.StopSoundCheckBox);
			this.contentPanel.Controls.Add(this.OneSoundOnlyLabel);
			this.contentPanel.Controls.Add(this.DataGridViewLabel);
			this.contentPanel.Controls.Add(this.AddStarredSoundsButton);
			this.contentPanel.Controls.Add(this.SoundsGridView);
			this.contentPanel.Controls.Add(this.browseButton);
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
			// browseButton
			// 
			resources.ApplyResources(this.browseButton, "browseButton");
			this.browseButton.BackColor = System.Drawing.SystemColors.Control;
			this.browseButton.Name = "browseButton";
			this.browseButton.UseVisualStyleBackColor = false;
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// SoundsGridView
			// 
			this.SoundsGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.SoundsGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
			resources.ApplyResources(this.SoundsGridView, "SoundsGridView");
			this.SoundsGridView.Name = "SoundsGridView";
			this.SoundsGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			// 
			// AddStarredSoundsButton
			// 
			resources.ApplyResources(this.AddStarredSoundsButton, "AddStarredSoundsButton");
			this.AddStarredSoundsButton.BackColor = System.Drawing.SystemColors.Control;
			this.AddStarredSoundsButton.Name = "AddStarredSoundsButton";
			this.AddStarredSoundsButton.UseVisualStyleBackColor = false;
			this.AddStarredSoundsButton.Click += new System.EventHandler(this.AddStarredSoundsButton_Click);
			// 
			// DataGridViewLabel
			// 
			resources.ApplyResources(this.DataGridViewLabel, "DataGridViewLabel");
			this.DataGridViewLabel.Name = "DataGridViewLabel";
			// 
			// OneSoundOnlyLabel
			// 
			resources.ApplyResources(this.OneSoundOnlyLabel, "OneSoundOnlyLabel");
			this.OneSoundOnlyLabel.Name = "OneSoundOnlyLabel";
			// 
			// StopSoundCheckBox
			// 
			resources.ApplyResources(this.StopSoundCheckBox, "StopSoundCheckBox");
			this.StopSoundCheckBox.Name = "StopSoundCheckBox";
			this.StopSoundCheckBox.UseVisualStyleBackColor = true;
			this.StopSoundCheckBox.CheckedChanged += new System.EventHandler(this.StopSoundCheckBox_CheckedChanged);
			// 
			// VocalSoundsAction
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "VocalSoundsAction";
			this.Load += new System.EventHandler(this.VocalSoundsAction_Load);
			this.contentPanel.ResumeLayout(false);
			this.contentPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			this.performWhenPanel.ResumeLayout(false);
			this.grpPerformWhen.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.secondUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minuteUpDown)).EndInit();
			this.OKCancelPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.SoundsGridView)).EndInit();
			this.ResumeLayout(false);

		}

		#region implementation ScenarioElement
		/// <summary>
		/// Marks this element as an action rather than an event.
		/// </summary>
		public override bool isEventType()
		{
			return false;
		}
		
		// Examples of attrs:
		// "017_medium_flat_screaming_01;993;15"
		public override void UnPackAttributes(string attributes)
		{
			// Splits "name;repeat;interval" on ';'. For "017_medium_flat_screaming_01;993;15" the
			// row gets Start, repeat 993 and interval 15, and the non-numeric name goes to the
			// catch branch below. "x;955;10" gives Loop with repeat 1. "x;999;5" checks Stop and
			// adds no row. A null or empty string gives an empty name, so no row is added.
			if (attributes == null)
				attributes = "";
			SupportClass.Tokenizer sTok = new SupportClass.Tokenizer(attributes, ";");
			string vsNumTmp = "";
			// Defaults used when tokens are missing: Start, repeat 1, interval 5.
			SoundItem newSoundItem = new SoundItem("", PlayType.Start, 1, 5, unStarredIcon);
			bool stopSound = false;

			if (sTok.HasMoreTokens())
			{
				vsNumTmp = sTok.NextToken();
			}
			
			try // The repetition token: 999 means stop sound, 955 means looped, any other value is the repeat count.
			{
				if(sTok.HasMoreTokens())
				{
			    	String repTmp = sTok.NextToken();
					if (repTmp.Equals("999") || repTmp.Equals("955"))
					{
						if(repTmp.Equals("999")) // Means playtype : "No Change" and stop sound checked = true, For all rows inside the Datagrid.
						{
							newSoundItem.SoundRepeat = 1;
							stopSound = true;
						}
						else //(repTmp.Equals("955") - Means playtype :looped and Repetation : is set as 1
						{
							newSoundItem.SoundPlay = PlayType.Loop;
							newSoundItem.SoundRepeat = 1;
						}
					}
					else //If its any other value, then add directly to the SoundItemRepeation
						newSoundItem.SoundRepeat = Convert.ToInt32(repTmp);
			    	}

				 if (sTok.HasMoreTokens()) 
					 {
				         String intervalTmp = sTok.NextToken();
				         newSoundItem.SoundInterval = Convert.ToInt32(intervalTmp);
			      	 }
				} 
			catch (FormatException fe) //leave values at their default values
						{
				Params.log("(VocalSoundsAction.cs) UnPackAttributes(string): input string is on format that causes FormatException. Tried to unpack string \"" + attributes + "\" and got error message = " + fe.Message);
				// After a bad number, repeat falls back to 1. The interval keeps whatever value it
				// had reached.
				newSoundItem.SoundRepeat = 1;
			}
			// Under SimMan the name replaces the number. At least some of the time.
			try {
				// If we are talking 1328 with an old scenario file format, the filename will be an integer with the soundId
				if (RuntimeModeController.GetRunningMode() == RuntimeModeController.RuntimeMode.VITALSIM)
				{
					// In VitalSim mode a numeric name is a sound id. 0 checks the stop box, and
					// any other id is stored in soundVS for writeToUnifiedFormat.
					int soundId = Convert.ToInt32(vsNumTmp);

					// 0 means stop countinuous sound, effect = none
					if (soundId == 0)
					{	
						StopSoundCheckBox.Checked = true;
					}
					// >0 means playing some sound (could be on repeat)
					else
						soundVS = Unified.getVocalChoiceFromSoundId(soundId);
				}
				else
				{
					// Outside VitalSim a numeric name is refused with a message and the edit is
					// cancelled. FileName stays empty, so no row is added.
					int temp = Convert.ToInt32(vsNumTmp); // To see if it will fail here.
					System.Windows.Forms.MessageBox.Show(Params.resTranslate("OldScenFormatNoConvertSoundsText"));
					this.fireCancel();
				}


			} 
			catch 
			{  // Not a number: the token is a sound file name
				// Any exception from the try, including a name that is not a number, lands here,
				// and the token is treated as a base name in the temp folder.
				this.SetSelectedPathUsingTmpFile(vsNumTmp);

				newSoundItem.FileName = vsNumTmp;
				// Remembered so onExit skips recopying a sound that was not changed.
				previousActionSound = selectedPath;
					
				// If neither .wav nor .voc exists in the temp folder, the row shows the translated
				// not-found text instead. An empty name (selectedPath " ") is exempt.
				string filename = selectedPath.Substring(selectedPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				if( !System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".wav") 
					&& !System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".voc")
					&& !selectedPath.Equals(" "))
				{
					newSoundItem.FileName = Params.resTranslate("FilenotfoundText");;
				}
			}
			// A stop-sound action checks the box and adds no row.
			if (stopSound)
			{
				StopSoundCheckBox.Checked = true;
			}
			else if (newSoundItem.FileName != "") // Else if filename is not empty, add it to the Datagrid.
				addOrReplaceSound(newSoundItem, true);
		}
 
		/// <summary>
		/// Snapshot that onCancel restores.
		/// </summary>
		public override void setAttributes()
		{
			theCancelAttributes = getAttributes();
		}

		/// <summary>
		/// Builds "name;repeat;interval". With Stop checked it gives "name;999;5". A Loop row with
		/// interval 10 gives "name;955;10". A Start row with repeat 3 and interval 5 gives
		/// "name;3;5". With no active row it gives "name;;". The name is the part of selectedPath
		/// after the last separator.
		/// </summary>
		public override string getAttributes()
		{
			SoundItem changedSoundItem = getChangedSoundItem();
			string filename = selectedPath.Substring(selectedPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
			String repetition = "";
			String interval = "";
			if(StopSoundCheckBox.Checked)
			{
				repetition = "999"; // Set repetition to 999, which means stop sound; interval is set to 5.
				interval += "5";
			}
			else if (changedSoundItem != null)
			{
				repetition += changedSoundItem.SoundRepeat.ToString();
				interval += changedSoundItem.SoundInterval.ToString();
				if (changedSoundItem.SoundPlay == PlayType.Loop)
					repetition = "955"; // 955 means a looped sound
			}

			filename = filename + ";" + repetition + ";" + interval;
			return filename;
		}

		/// <summary>
		/// Always appends exactly one response, even when no sound is set, and fills it in one of
		/// three ways. Stop gives Repeat 0. A VitalSim sound returns early, so no SimMan row is
		/// written. Otherwise the active row supplies file, repeat and interval.
		/// </summary>
		public override void writeToUnifiedFormat(ResponseGroupType rgt)
		{
			// Summary: There must be only 1 sound per action
			//  * vitalnew sound can be be skipped explicitly - 'StopSoundCheckBox'
			//  * vitalnew sound can be looping / using setting of repeat + interval - 'SoundPlay'
			//  * Mixing vitalnew and simman sounds in one action not possible
			if (rgt.Responses == null) rgt.Responses = new ResponsesType();
			if (rgt.Responses.VocalSoundResponses == null) rgt.Responses.VocalSoundResponses = new VocalSoundResponsesType();
			VocalSoundResponseType vsr = new VocalSoundResponseType();
			rgt.Responses.VocalSoundResponses.VocalSoundResponseCol.Add(vsr);
			
			SoundItem changedSoundItem = getChangedSoundItem();

			// Special case: "no sound"
			if (StopSoundCheckBox.Checked)
			{
				vsr.Repeat = 0; // 0 means to play no sounds
				return;
			}

			// Special case vital sim sound is in use
			if (!string.IsNullOrEmpty(soundVS))
			{
				string soundName = soundVS;
				if (soundName.EndsWith(" (Continous)"))
				{
					// For example, "X (Continous)" becomes file "X.wav" with Repeat -1, and "X"
					// becomes "X.wav" with Repeat 1.
					soundName = soundName.Substring(0, soundName.Length - " (Continous)".Length); // Remove suffix
					vsr.Repeat = -1; // -1 means repeat until stoped
				}
				else
				{
					vsr.Repeat = 1; // 1 repetition!
				}

				vsr.FileName = soundName + ".wav";

				// Copy source file from vital sim folder into tmp folder
				string src = "";
				try
				{
					src = Unified.getVitalSimVocalSoundsPath(vsr.FileName);
					// The VitalSim file is copied into the temp folder, overwriting, so it travels
					// with the other sounds. A failure is only logged.
					System.IO.File.Copy(src, Path.Combine(Params.SOUNDS_DIR_TEMP, vsr.FileName), true);
				}
				catch (Exception e)
				{
					Unified.log(Unified.LogCategoryEnum.FileAccess, String.Format("Could not copy vocal sound '{0}'. {1}", src, e.Message));
				}

				return; // END of vital sim case - We do not want any actions to be added for the simman sound in same sound action
			}

			// Normal case: normal simman sound
			if (changedSoundItem != null)
			{
				string filename = Path.GetFileName(selectedPath);
				// .wav is used if present in the temp folder, otherwise .voc. The name then goes
				// through GetConvertedAudioFilename.
				vsr.FileName = Unified.GetConvertedAudioFilename(System.IO.File.Exists(Params.SOUNDS_DIR_TEMP + filename + ".wav") ? filename + ".wav" : filename + ".voc");
				
				vsr.Repeat = changedSoundItem.SoundRepeat;
				vsr.Interval_Seconds = (uint)changedSoundItem.SoundInterval;
				if (changedSoundItem.SoundPlay == PlayType.Loop)
					vsr.Repeat = -1; // -1 means repeat until stopped
			}
		}

		public override string getAssociatedCode()
		{
			return "";
		}

		/// <summary>
		/// Builds the label shown for this action. Stop gives the stop text. No active row gives
		/// "". A file missing from the temp folder gives "FILE NOT FOUND". Otherwise the name is
		/// quoted and a suffix added: Loop shows the interval, repeat above 1 shows repetitions and
		/// interval, and anything else shows two spaces and the repetition count, for example "…:
		/// 'x'  …: 1".
		/// </summary>
		public override string getIdentification()
		{
			string ret = "";
			SoundItem changedSoundItem = null;

			if (StopSoundCheckBox.Checked)
			{
				ret = Params.resTranslate("stopVocalSoundActionText");
				return ret;
			}

			changedSoundItem = getChangedSoundItem();
			if (changedSoundItem == null)
				return ret;

			if(selectedPath != null)
			{
				string filename = selectedPath.Substring(selectedPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				if( !System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".wav") && !System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".voc"))
				{
					ret = Params.resTranslate("vocalSoundActionText") + ": " + "FILE NOT FOUND";
					return ret;
				}
				else
				{	ret = Params.resTranslate("vocalSoundActionText") + ": '" + filename + "'";}
			}
			else
			{	ret = Params.resTranslate("vocalSoundActionText") + ": ERROR";
				return ret;	
			}

			string repeats = changedSoundItem.SoundRepeat.ToString() ?? "";
			string interval = changedSoundItem.SoundInterval.ToString() ?? "";
			if (changedSoundItem.SoundRepeat > 1 || changedSoundItem.SoundPlay == PlayType.Loop)
			{	
				ret += " ";
				if (changedSoundItem.SoundPlay == PlayType.Loop)
					ret += Params.resTranslate("loopText") + " " + Params.resTranslate("intervalActionText") + ": " + interval + " " + Params.resTranslate("secActionText");
				else
					ret += Params.resTranslate("repetitionsActionText") + ": " + repeats + " " + Params.resTranslate("intervalActionText") + ": " + interval + " " + Params.resTranslate("secActionText");
			}
			else
				ret += "  " + Params.resTranslate("repetitionsActionText") + ": " + repeats;

			return ret;
		}

		/// <summary>
		/// UnPackAttributes only ever sets the box to checked, so it is cleared first to restore a
		/// snapshot that had no stop sound.
		/// </summary>
		protected override void onCancel()
		{
			StopSoundCheckBox.Checked = false;
			UnPackAttributes(this.theCancelAttributes);
		}

		/// <summary>
		/// The watcher is stopped first so the copies below do not trigger reloads. Next,
		/// favourites are saved and selectedPath takes the active row's name. With no sound and
		/// Stop unchecked, or a non-ASCII name, the edit is cancelled. Otherwise missing .wav or
		/// .voc files are copied from the sounds directory into the temp folder, and base.onExit
		/// runs last.
		/// </summary>
		public override void onExit()
		{
			watcher.EnableRaisingEvents = false;
			updateStarredItems();
			SoundItem changedSoundItem = getChangedSoundItem();
			if (changedSoundItem != null)
				selectedPath = changedSoundItem.FileName;

			string path = selectedPath;
			if(!StopSoundCheckBox.Checked)
			{
				if(path == null || path.Equals("") || path.Equals(" "))
				{
					this.fireCancel();
					return;
				}
			}
			if(Params.isAscii(selectedPath))
			{
				// If the current sound is supposed to be play after a specific time.
				if(selectedPath != " " && selectedPath !=this.previousActionSound)
				{
					// Copy the sound file to the temp folder.
					string filename = path.Substring(path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);

					// check if any extention was added
					bool fail = false;	// Set to true if the file we tried to copy could not be found.
					string msg = "";
				
					if(!System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".wav"))
					{
						try 
						{
							System.IO.File.Copy(Params.SOUNDS_DIR + selectedPath + ".wav" , Params.SOUNDS_DIR_TEMP + filename + ".wav");
						}
						catch(SystemException ioe)
						{
							fail = true;
							msg = ioe.Message;
						}

					}
					if(!System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".voc"))
					{
						try
						{
							System.IO.File.Copy(Params.SOUNDS_DIR + selectedPath + ".voc" , Params.SOUNDS_DIR_TEMP + filename + ".voc");
						}
						catch(Exception ioe)
						{
							fail = true;
							msg = ioe.Message;
						}
					}
					// A failure is reported only if neither extension ended up in the temp folder.
					// For example, if only x.wav exists, the .voc copy fails but no message is
					// shown.
					if(fail && !System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".wav") && !System.IO.File.Exists(Params.SOUNDS_DIR_TEMP+filename+".voc"))
					{
						MessageBox.Show(Params.resTranslate("FilenotfoundText") + msg);
						this.fireCancel();
					}
				}
			}
			else
			{	MessageBox.Show(Params.resTranslate("ErrorNonAscii"));
				this.selectedPath = "";
				fireCancel();
				return;
			}
			base.onExit();
		}
		#endregion implementation ScenarioElement

		/// <summary>
		/// When checked, every row is set to No Change and greyed out, except the star column.
		/// Those changes run sounds_ListChanged, but enableRow returns early while the box is
		/// checked. When unchecked, every row is enabled with No Change styling: the play type can
		/// be edited, while repeat and interval stay locked.
		/// </summary>
		private void StopSoundCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			if (StopSoundCheckBox.Checked)
			{
				foreach (SoundItem item in sounds)
				{	if(item.SoundPlay != PlayType.NoChange)
					 	{item.SoundPlay = PlayType.NoChange;}
				}
				foreach (DataGridViewRow r in SoundsGridView.Rows)
					disableRow(r.Index);
			}
			else
			{
				foreach (DataGridViewRow r in SoundsGridView.Rows)
					enableRow(r.Index, PlayType.NoChange);
			}
		}
		/// <summary>
		/// Static, so it is shared by every instance. It holds the dialog's start folder or the
		/// last file chosen.
		/// </summary>
		public static string currentPath = "";
		/// <summary>
		/// Shows a .wav/.voc file dialog that starts in the last used folder or the default vocal
		/// sounds folder, with two FavoriteLinks pads beside it. The pads are hidden on every way
		/// out. On OK, a non-ASCII name is rejected, the file is copied into the temp folder, a
		/// Start row is added and the folder is saved to settings. The local selectedPath hides the
		/// field, and the field is set by SetSelectedPathUsingTmpFile.
		/// </summary>
		private void browseButton_Click(object sender, System.EventArgs e)
		{
			openFileDialog1.Title = Params.resTranslate("vocalSoundsSetText");
			openFileDialog1.Filter = Params.resTranslate("Sound files") + " (*.wav)|*.wav|" + Params.resTranslate("Sound files") + " (*.voc)|*.voc";
			
			// setting up variables for the urlPadButton
			string rootHomePath = "";
			string mySoundPath = "";
			string rootHomeDescription = "";
			string sndDescription = "";
			Icon loudSpeakerIcon = null;
			
			// add buttons for link to root home and used sound folders
			rootHomeDescription = Params.resTranslate("Default Vocal Sounds");
			rootHomePath = Params.DEFAULT_VOCAL_SOUNDS_DIR;
			loudSpeakerIcon = SimMan.Properties.Resources.vocal;

			sndDescription = Params.resTranslate("User Vocal Sounds");
			mySoundPath = Params.SOUNDS_DIR;

			// Set last directory path
			Params.VOCAL_SOUNDS_LAST_DIR = SimMan.Properties.Settings.Default.VocalSoundsLastDir;
			if (Params.VOCAL_SOUNDS_LAST_DIR != String.Empty)
			{
				currentPath = Params.VOCAL_SOUNDS_LAST_DIR;
			}
			else
			{
				currentPath = rootHomePath;
			}
			openFileDialog1.InitialDirectory = currentPath;

			ObsaVex.FavoriteLinks urlPad_default = null;
			ObsaVex.FavoriteLinks urlPad_sp = null;
			// Show button: HOME
			if (rootHomePath != null)
			{
				urlPad_default = new FavoriteLinks(rootHomeDescription, rootHomePath, loudSpeakerIcon);
				urlPad_default.Show();
			}
			// Show button: user sound folder
			if (mySoundPath != null)
			{
				urlPad_sp = new FavoriteLinks(sndDescription, mySoundPath, loudSpeakerIcon);
				urlPad_sp.Show();
			}

			DialogResult dr = openFileDialog1.ShowDialog();
			if (DialogResult.OK == dr)
			{
				string selectedPath = openFileDialog1.FileName;
				currentPath = selectedPath;
				string filename = selectedPath.Substring(selectedPath.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				if(!extraUtil.isAscii(filename, this, true, true))
				{
					//setup urlPad hide when isAscii fails. Without this fix the urlPads is left behind.
					// Kill url-pads
					if (urlPad_default != null) urlPad_default.Hide();
					if (urlPad_sp != null) urlPad_sp.Hide();

					return;
				}

				if(System.IO.File.Exists(selectedPath))
				{
					// Disable the watcher and copy the file to our sound folder.
					watcher.EnableRaisingEvents = false;
					// Overwrites any temp file with the same name. The watcher is off during the
					// copy.
					System.IO.File.Copy(openFileDialog1.FileName, Params.SOUNDS_DIR_TEMP + filename, true);
				}
							
				watcher.EnableRaisingEvents = true;

				// The row uses the base name without extension, as loadCurrentEditSounds does, so
				// a file that is already listed is not added twice.
				filename = Path.GetFileNameWithoutExtension(filename);
				SetSelectedPathUsingTmpFile(filename);

				// Add to list
				SoundItem newSoundItem = new SoundItem(filename, PlayType.Start, 1, 5, unStarredIcon);
				addOrReplaceSound(newSoundItem, false);
				newSoundItem.FullPath = selectedPath;

				// Save the last file used
				Params.VOCAL_SOUNDS_LAST_DIR = Path.GetDirectoryName(selectedPath);
				SimMan.Properties.Settings.Default.VocalSoundsLastDir = Params.VOCAL_SOUNDS_LAST_DIR;
				SimMan.Properties.Settings.Default.Save();

				// Clearing Stop re-enables the rows. The new Start row, once added, disables the
				// others through sounds_ListChanged.
				StopSoundCheckBox.Checked = false;
			}

			//default
			if (urlPad_default != null) urlPad_default.Hide();
			if (urlPad_sp != null) urlPad_sp.Hide();
		}

		/// <summary>
		/// Reloads rows and stars on any watched change. An ObjectDisposedException from an event
		/// that arrives after the form is gone is ignored.
		/// </summary>
		private void OnChanged(object source, FileSystemEventArgs e)
		{
			try
			{
				loadCurrentEditSounds();
				ApplyStarsToCurrentItems();
			}
			catch (ObjectDisposedException)
			{ }
		}
	
		/// <summary>
		/// Same reload as OnChanged, for renames.
		/// </summary>
		private void OnRenamed(object source, RenamedEventArgs e)
		{
			try
			{
				// Specify what is done when a file is renamed.
				loadCurrentEditSounds();
				ApplyStarsToCurrentItems();
			}
			catch (ObjectDisposedException)
			{ }
		}

		/// <summary>
		/// If the text of SOUNDS_DIR appears in the temp path, selectedPath keeps only what follows
		/// its last occurrence; otherwise it is the name as given. For example, with sounds folder
		/// D and temp path D + "t\x", the result is "t\x". An empty name gives the " " sentinel.
		/// </summary>
		private void SetSelectedPathUsingTmpFile(string tmpFileName)
		{
			if(!tmpFileName.Equals(""))
			{
				String filePath      = Params.SOUNDS_DIR;
				String tmpFilePath = Params.SOUNDS_DIR_TEMP + tmpFileName;
					
				if(tmpFilePath.LastIndexOf(filePath) != -1)
				{ 
					//tmpFilepath contains filepath
					selectedPath = tmpFilePath.Substring(tmpFilePath.LastIndexOf(filePath) + filePath.Length);
				} 
				else
				{
					selectedPath = tmpFileName;
				}
			}
			else
			{
				selectedPath = " ";
			}
		}

		// ------------------------------------------- Classes ----------------------------------------
		
		// A item representing a sound
		public class SoundItem : INotifyPropertyChanged
		{
			/// <summary>
			/// Raised by the bound properties so the BindingList reports item changes to
			/// sounds_ListChanged and the grid. StarredChanged and FullPath do not notify.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged;
				string fileName;
				string playType;
				int repeat;
				int interval;
				Icon icon;
				bool starredChanged;
				string fullPath;

			/// <summary>
			/// Raises no notifications. StarredChanged starts false.
			/// </summary>
			public SoundItem(string fileName_, string playType_, int repeat_, int interval_, Icon icon_)
			{
				this.fileName = fileName_;
				this.playType = playType_;
				this.repeat = repeat_;
				this.interval = interval_;
				this.icon = icon_;
			}

			public string FileName
			{
				get { return fileName; }
				set { fileName = value; NotifyPropertyChanged("FileName"); }
			}

			/// <summary>
			/// Holds a PlayType constant, or for a moment a translated text until CellValueChanged
			/// maps it.
			/// </summary>
			public string SoundPlay 
			{
				get { return playType; } 
				set { playType = value; NotifyPropertyChanged("SoundPlay"); }
			}

			public int SoundRepeat
			{
				get { return repeat; }
				set { repeat = value; NotifyPropertyChanged("SoundRepeat"); }
			}

			public int SoundInterval
			{
				get { return interval; }
				set { interval = value; NotifyPropertyChanged("SoundInterval"); }
			}

			public Icon StarIcon
			{
				get { return icon; }
				set { icon = value; NotifyPropertyChanged("StarIcon"); }
			}

			public bool StarredChanged
			{
				get { return starredChanged; }
				set { starredChanged = value; }
			}

			public string FullPath
			{
				get { return fullPath; }
				set { fullPath = value; }
			}

			private void NotifyPropertyChanged(string name)
			{
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new PropertyChangedEventArgs(name));
				}
			}
		}

		/// <summary>
		/// List of favourite base names stored in favoriteVocalSounds.xml. XmlSerializer needs the
		/// public field and the parameterless constructor.
		/// </summary>
		[Serializable]
		public class StarredItems
		{
			public List<string> starredItems = new List<string>();
			public StarredItems() { }
		}
				
		/// <summary>
		/// Creates a new XmlSerializer for each call. Deserialize throws when the file is missing,
		/// which loadStarredItems catches. Serialize overwrites the file.
		/// </summary>
		public class XmlFileSerializer<T>
		{
			public T Deserialize(string path)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				using (StreamReader reader = new StreamReader(path))
				{
					return (T)serializer.Deserialize(reader);
				}
			}

			public void Serialize(string path, T item)
			{
				XmlSerializer serializer = new XmlSerializer(typeof(T));
				using (StreamWriter writer = new StreamWriter(path))
				{serializer.Serialize(writer, item);}
			}
		}

		// Psuedo enums for PlayType dropdown
		public class PlayType
		{
			/// <summary>
			/// String constants rather than an enum, so the values can be stored straight in the
			/// string-bound play column and passed to the translator as keys.
			/// </summary>
			public const string Start = "Start";
			public const string Loop = "Loop";
			public const string NoChange = "No Change";
		}
	}
}
