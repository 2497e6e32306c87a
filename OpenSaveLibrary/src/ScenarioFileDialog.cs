/*
 * Browses folders and picks a scenario file path. ShowDialog lists the starting folder: subfolders
 * first, then the files that match the selected filter's patterns. Selecting a file puts its name
 * in the name box and calls onFileSelected. OK or a double-click turns the typed name into a path.
 * If the path is a folder, the dialog moves into it; otherwise acceptFile decides whether FileName
 * is set and the dialog closes. The open subclass shows the stored comment read-only; the save
 * subclass confirms overwrites and passes the path to OKClicked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace OpenSaveLibrary
{
	/// <summary>
	/// Common part of the scenario open and save dialogs: a folder, the files in it that match the
	/// chosen filter, a file name field and the scenario comment. A scenario file is a zip whose
	/// "Comment.txt" entry holds the comment on one line, with tabs for line breaks, in Encoding.
	/// </summary>
	public abstract class ScenarioFileDialog : Form
	{
		public const string COMMENT_ENTRY = "Comment.txt";

		/// <summary>
		/// Handle of the owner window; zero means the dialog opens without an owner.
		/// </summary>
		protected readonly IntPtr ownerHandle;
		private string filter = "";
		private string[] filterPatterns = new string[] { "*.*" };
		private string initialDirectory = "";
		private string fileName = "";

		protected TextBox folderBox;
		protected Button upButton;
		protected ListBox fileList;
		protected Label fileNameLabel;
		protected TextBox fileNameBox;
		protected ComboBox filterBox;
		protected Label commentLabel;
		protected TextBox commentBox;
		protected Panel extraPanel;
		protected Button okButton;
		protected Button cancelButton;

		protected ScenarioFileDialog(IntPtr owner)
		{
			ownerHandle = owner;
			Encoding = Encoding.UTF8;
			DefaultExtension = "";
			InitializeComponent();
		}

		public Encoding Encoding { get; set; }

		/// <summary>
		/// Extension (with or without dot) added to a typed name that has none.
		/// </summary>
		public string DefaultExtension { get; set; }

		/// <summary>
		/// "Description|*.a;*.b|Description2|*.c" as in the Windows file dialogs.
		/// </summary>
		public string Filter
		{
			get { return filter; }
			set
			{
				// Each description and the pattern list after it form one item, and a trailing
				// part without a partner is dropped, so "A|*.a;*.b|B" gives one item. Selecting
				// the first item sets filterPatterns and refreshes the list through
				// filterBox_SelectedIndexChanged.
				filter = value ?? "";
				filterBox.Items.Clear();
				string[] parts = filter.Split('|');
				for (int i = 0; i + 1 < parts.Length; i += 2)
				{
					filterBox.Items.Add(new FilterItem(parts[i], parts[i + 1]));
				}
				if (filterBox.Items.Count > 0)
				{
					filterBox.SelectedIndex = 0;
				}
			}
		}

		public string InitialDirectory
		{
			get { return initialDirectory; }
			set { initialDirectory = value ?? ""; }
		}

		/// <summary>
		/// Full path of the chosen file once the dialog closed with OK.
		/// </summary>
		public string FileName
		{
			get { return fileName; }
			protected set { fileName = value; }
		}

		public string CommentText
		{
			// This is the caption above the comment box; the comment itself goes through
			// commentBox.
			get { return commentLabel.Text; }
			set { commentLabel.Text = value; }
		}

		public new DialogResult ShowDialog()
		{
			string dir = Directory.Exists(initialDirectory) ? initialDirectory : Directory.GetCurrentDirectory();
			showFolder(dir);
			// NativeWindow.FromHandle gives null when no NativeWindow is attached to the handle,
			// and the dialog then opens without an owner.
			IWin32Window owner = ownerHandle == IntPtr.Zero ? null : NativeWindow.FromHandle(ownerHandle);
			return owner == null ? base.ShowDialog() : base.ShowDialog(owner);
		}

		/// <summary>
		/// Reads the comment stored in a scenario file; empty when the file has none or is not a
		/// readable zip (for instance an encrypted scenario).
		/// </summary>
		public static string ReadComment(string path, Encoding encoding)
		{
			try
			{
				using (ZipFile zip = new ZipFile(path))
				{
					ZipEntry entry = zip.GetEntry(COMMENT_ENTRY);
					if (entry == null)
					{
						return "";
					}
					using (StreamReader reader = new StreamReader(zip.GetInputStream(entry), encoding ?? Encoding.UTF8))
					{
						// Tabs in the stored one-line comment turn back into line breaks.
						return reader.ReadToEnd().Replace("\t", "\r\n");
					}
				}
			}
			catch (Exception)
			{
				// Any failure to open or read the entry, including a file that is not a zip, gives
				// "".
				return "";
			}
		}

		protected string CurrentFolder
		{
			get { return folderBox.Text; }
		}

		protected void showFolder(string dir)
		{
			folderBox.Text = dir;
			fileList.Items.Clear();
			try
			{
				// Folders are listed before the files, so if reading the files fails, the folders
				// already added stay in the list.
				foreach (string d in Directory.GetDirectories(dir))
				{
					fileList.Items.Add(new FileItem(d, true));
				}
				List<string> files = new List<string>();
				foreach (string pattern in filterPatterns)
				{
					foreach (string f in Directory.GetFiles(dir, pattern))
					{
						// Patterns can overlap, as "*.*" does with "*.a", so each file is added
						// only once.
						if (!files.Contains(f))
						{
							files.Add(f);
						}
					}
				}
				files.Sort(StringComparer.OrdinalIgnoreCase);
				foreach (string f in files)
				{
					fileList.Items.Add(new FileItem(f, false));
				}
			}
			catch (Exception)
			{
				// An unreadable folder shows as empty.
			}
		}

		/// <summary>
		/// Full path for the name typed, with DefaultExtension added when it has no extension.
		/// </summary>
		protected string typedPath()
		{
			string name = fileNameBox.Text.Trim();
			if (name.Length == 0)
			{
				return "";
			}
			// With DefaultExtension "scn", "case1" becomes "case1.scn" and "case1.old" keeps its
			// own extension. A rooted name keeps its folder; any other name is joined to
			// CurrentFolder.
			if (!Path.HasExtension(name) && !string.IsNullOrEmpty(DefaultExtension))
			{
				name += DefaultExtension.StartsWith(".") ? DefaultExtension : "." + DefaultExtension;
			}
			return Path.IsPathRooted(name) ? name : Path.Combine(CurrentFolder, name);
		}

		/// <summary>
		/// Checks the chosen path; returning false keeps the dialog open.
		/// </summary>
		protected abstract bool acceptFile(string path);

		/// <summary>
		/// Called when a file entry, not a folder, is selected in the list; the base version does
		/// nothing.
		/// </summary>
		protected virtual void onFileSelected(string path)
		{
		}

		private void InitializeComponent()
		{
			folderBox = new TextBox();
			upButton = new Button();
			fileList = new ListBox();
			fileNameLabel = new Label();
			fileNameBox = new TextBox();
			filterBox = new ComboBox();
			commentLabel = new Label();
			commentBox = new TextBox();
			extraPanel = new Panel();
			okButton = new Button();
			cancelButton = new Button();

			SuspendLayout();
			ClientSize = new Size(600, 420);
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;

			folderBox.Location = new Point(8, 8);
			folderBox.Size = new Size(540, 20);
			folderBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			folderBox.KeyDown += new KeyEventHandler(folderBox_KeyDown);
			upButton.Text = "..";
			upButton.Location = new Point(556, 6);
			upButton.Size = new Size(36, 23);
			upButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			upButton.Click += new EventHandler(upButton_Click);

			fileList.Location = new Point(8, 36);
			fileList.Size = new Size(340, 300);
			fileList.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Bottom | AnchorStyles.Right;
			fileList.SelectedIndexChanged += new EventHandler(fileList_SelectedIndexChanged);
			fileList.DoubleClick += new EventHandler(fileList_DoubleClick);

			commentLabel.Location = new Point(356, 36);
			commentLabel.Size = new Size(236, 16);
			commentLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			commentBox.Location = new Point(356, 56);
			commentBox.Size = new Size(236, 280);
			commentBox.Multiline = true;
			commentBox.ScrollBars = ScrollBars.Vertical;
			commentBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;

			fileNameLabel.Location = new Point(8, 346);
			fileNameLabel.Size = new Size(80, 20);
			fileNameLabel.Text = "File name:";
			fileNameLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			fileNameBox.Location = new Point(92, 344);
			fileNameBox.Size = new Size(256, 20);
			fileNameBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			filterBox.Location = new Point(92, 372);
			filterBox.Size = new Size(256, 21);
			filterBox.DropDownStyle = ComboBoxStyle.DropDownList;
			filterBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			filterBox.SelectedIndexChanged += new EventHandler(filterBox_SelectedIndexChanged);

			extraPanel.Location = new Point(356, 344);
			extraPanel.Size = new Size(236, 40);
			extraPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			okButton.Text = "OK";
			okButton.Location = new Point(436, 390);
			okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			okButton.Click += new EventHandler(okButton_Click);
			cancelButton.Text = "Cancel";
			cancelButton.Location = new Point(517, 390);
			cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			cancelButton.DialogResult = DialogResult.Cancel;

			Controls.AddRange(new Control[] { folderBox, upButton, fileList, commentLabel, commentBox, fileNameLabel, fileNameBox, filterBox, extraPanel, okButton, cancelButton });
			AcceptButton = okButton;
			CancelButton = cancelButton;
			ResumeLayout(false);
		}

		private void folderBox_KeyDown(object sender, KeyEventArgs e)
		{
			// Enter on a folder path that exists lists that folder; other text is left as typed.
			if (e.KeyCode == Keys.Enter && Directory.Exists(folderBox.Text))
			{
				showFolder(folderBox.Text);
				e.SuppressKeyPress = true;
			}
		}

		private void upButton_Click(object sender, EventArgs e)
		{
			// GetParent returns null at a root, and the button then does nothing.
			DirectoryInfo parent = Directory.GetParent(CurrentFolder);
			if (parent != null)
			{
				showFolder(parent.FullName);
			}
		}

		private void filterBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			FilterItem item = filterBox.SelectedItem as FilterItem;
			// With no item selected, the filter falls back to all files; the list is rebuilt only
			// when the folder box holds an existing folder.
			filterPatterns = item == null ? new string[] { "*.*" } : item.Patterns;
			if (Directory.Exists(CurrentFolder))
			{
				showFolder(CurrentFolder);
			}
		}

		private void fileList_SelectedIndexChanged(object sender, EventArgs e)
		{
			FileItem item = fileList.SelectedItem as FileItem;
			// Folder entries leave the name box alone; only file entries fill it and call
			// onFileSelected.
			if (item != null && !item.IsFolder)
			{
				fileNameBox.Text = Path.GetFileName(item.Path);
				onFileSelected(item.Path);
			}
		}

		private void fileList_DoubleClick(object sender, EventArgs e)
		{
			FileItem item = fileList.SelectedItem as FileItem;
			if (item == null)
			{
				return;
			}
			if (item.IsFolder)
			{
				showFolder(item.Path);
			}
			else
			{
				// Double-clicking a file goes through the OK path, which reads the name box that
				// the preceding selection filled.
				okButton_Click(sender, e);
			}
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			string path = typedPath();
			if (path.Length == 0)
			{
				return;
			}
			// A typed name that is an existing folder moves the dialog into that folder and clears
			// the name, and the dialog stays open.
			if (Directory.Exists(path))
			{
				showFolder(path);
				fileNameBox.Text = "";
				return;
			}
			// FileName is set and the dialog closes with OK only when acceptFile returns true.
			if (acceptFile(path))
			{
				FileName = path;
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private class FilterItem
		{
			private readonly string description;
			public readonly string[] Patterns;

			public FilterItem(string description_, string patterns)
			{
				description = description_;
				// Empty entries, from ";;" or a trailing ";", are dropped.
				Patterns = patterns.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			}

			public override string ToString()
			{
				return description;
			}
		}

		private class FileItem
		{
			public readonly string Path;
			public readonly bool IsFolder;

			public FileItem(string path, bool isFolder)
			{
				Path = path;
				IsFolder = isFolder;
			}

			public override string ToString()
			{
				// Folders show as "[name]" so they stand apart from files in the list.
				return IsFolder ? "[" + System.IO.Path.GetFileName(Path) + "]" : System.IO.Path.GetFileName(Path);
			}
		}
	}

	/// <summary>
	/// Open dialog for scenarios: choosing a file shows its stored comment, read only.
	/// </summary>
	public class ScenarioOpenDialog : ScenarioFileDialog
	{
		public ScenarioOpenDialog(IntPtr owner) : base(owner)
		{
			Text = "Open";
			commentBox.ReadOnly = true;
		}

		protected override void onFileSelected(string path)
		{
			// Each selection reads the comment fresh from the chosen file.
			commentBox.Text = ReadComment(path, Encoding);
		}

		protected override bool acceptFile(string path)
		{
			if (!File.Exists(path))
			{
				// The warning names the missing path, and returning false keeps the dialog open.
				MessageBox.Show(this, path, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
	}

	/// <summary>
	/// Save dialog for scenarios: the comment is edited here; a check box says whether the event
	/// menus are saved too, and a button opens the menu editor (hidden when its text is empty).
	/// OKClicked lets the owner refuse a path (for instance a read-only file).
	/// </summary>
	public class ScenarioSaveDialog : ScenarioFileDialog
	{
		public delegate void SaveMenusDelegate(EventArgs e);
		public delegate bool OKDelegate(string path);

		public event SaveMenusDelegate SaveMenuButtonClick;
		public event OKDelegate OKClicked;

		private readonly CheckBox saveMenuCheckBox = new CheckBox();
		private readonly Button editMenuButton = new Button();

		public ScenarioSaveDialog(IntPtr owner) : base(owner)
		{
			Text = "Save";
			saveMenuCheckBox.Location = new Point(0, 0);
			saveMenuCheckBox.AutoSize = true;
			editMenuButton.Location = new Point(0, 18);
			editMenuButton.AutoSize = true;
			editMenuButton.Click += new EventHandler(editMenuButton_Click);
			extraPanel.Controls.Add(saveMenuCheckBox);
			extraPanel.Controls.Add(editMenuButton);
		}

		public string InitialFile
		{
			get { return fileNameBox.Text; }
			set { fileNameBox.Text = value ?? ""; }
		}

		public string Comment
		{
			get { return commentBox.Text; }
			set { commentBox.Text = value ?? ""; }
		}

		public string SaveCheckBoxText
		{
			get { return saveMenuCheckBox.Text; }
			set { saveMenuCheckBox.Text = value; }
		}

		public string EditMenuButtonText
		{
			get { return editMenuButton.Text; }
			set
			{
				editMenuButton.Text = value ?? "";
				// The button is shown only when it has text.
				editMenuButton.Visible = editMenuButton.Text.Length > 0;
			}
		}

		/// <summary>
		/// Reads the same check box as SaveMenuChecked; this property can also set it.
		/// </summary>
		public bool CheckBoxStartValue
		{
			get { return saveMenuCheckBox.Checked; }
			set { saveMenuCheckBox.Checked = value; }
		}

		public bool SaveMenuChecked
		{
			get { return saveMenuCheckBox.Checked; }
		}

		private void editMenuButton_Click(object sender, EventArgs e)
		{
			if (SaveMenuButtonClick != null)
			{
				SaveMenuButtonClick(e);
			}
		}

		protected override bool acceptFile(string path)
		{
			// An existing file needs OK on the overwrite question. OKClicked then decides; with
			// several handlers, the last handler's result counts, and with none the path is
			// accepted.
			if (File.Exists(path) && MessageBox.Show(this, path, Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
			{
				return false;
			}
			return OKClicked == null || OKClicked(path);
		}
	}
}
