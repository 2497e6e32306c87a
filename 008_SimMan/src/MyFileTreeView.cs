/*
 * Implements a TreeView that builds nodes from a directory tree or receives them from outside, and
 * reports clicks through typed events. Each reported path joins the untranslated Tag of every node
 * from the root down. fill walks the top directory and hands subdirectories to recursiveFill,
 * which relies on the searchPattern field that fill sets. Files are kept when their name ends with
 * one of the given suffixes. In SimStore scenarios, ".cy8" copies are folded into one node marked
 * as encrypted. setSelectedNodeFromPath turns such a path back into a selection, which fires the
 * same events. The control can also paint a centered message over its whole client area.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;

namespace SimMan
{
	public class MyFileTreeView : TreeView
	{
		public delegate void FileSelectedEventHandler(object sender, string selectedfullpath);
		public delegate void FileSelectedExEventHandler(object sender, string selectedfullpath, bool isEncrypted);
		public delegate void FolderSelectedEventHandler(object sender, string selectedfullpath);

		event TreeViewEventHandler treeListener;
		public event FileSelectedEventHandler FileSelected;
		public event FileSelectedExEventHandler FileSelectedEx;
		public event FolderSelectedEventHandler FolderSelected;

		/// <summary>
		/// Last node handled by the selection handler, kept so its highlight and open-folder image
		/// can be reset on the next selection.
		/// </summary>
		private MyTreeNode2 lastSelected = null;
		private Color dirs_color = Color.BlanchedAlmond;
		private Color back_color = Color.White;
		private bool mustTranslate = true;
		private bool showHiddenNodes = true;
		public bool MustTranslate
		{
			get { return mustTranslate; }
			set { mustTranslate = value; }
		}
		public bool ShowHiddenNodes
		{
			get { return showHiddenNodes; }
			set { showHiddenNodes = value; }
		}

		/// <summary>
		/// Set by fill and read by recursiveFill, so recursiveFill only works after fill has run.
		/// </summary>
		string searchPattern = "";

		/// <summary>
		/// Background message state; once switched on, it stays on until displayBgText is called
		/// again.
		/// </summary>
		private bool displayText = false;
		private string displayString = string.Empty;

		public MyFileTreeView()
		{
			treeListener = new TreeViewEventHandler(OnTreeSelectChanged);
			this.AfterSelect += treeListener;

			this.HideSelection = false;
			this.Show();

			this.PathSeparator = Path.DirectorySeparatorChar.ToString();
			this.Font = new Font("tahoma", 9, FontStyle.Regular);
		}


		public void fill(string abs_path, string filepattern, bool _extension)
		{
			string[] filepatterns = { filepattern };
			this.fill(abs_path, filepatterns, _extension);
		}


		public void fill(string abs_path, string[] filepatterns, bool _extension)
		{
			this.fill(abs_path, filepatterns, _extension, false);
		}

		public void fill_append(string abs_path, string[] filepatterns, bool _extension)
		{
			this.fill(abs_path, filepatterns, _extension, true);
		}

		/// <summary>
		/// Without append the tree is cleared and entries go to the root. With append, the
		/// directory part of abs_path names a top-level folder node, and entries go under that
		/// node. The node is found by its Name key or created at position 0: "C:\\data\\menus\\"
		/// yields "menus".
		/// </summary>
		private void fill(string abs_path, string[] filepatterns, bool _extension, bool append)
		{
			MyTreeNode2 myFather = null;
			if (!append)
			{
				if (this.Nodes.Count > 0) this.Nodes.Clear();
			}
			else
			{
				abs_path = Path.GetDirectoryName(abs_path);
				string foldername = abs_path.Substring(abs_path.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1);
				TreeNode[] fathers = Nodes.Find(foldername, false);
				if (fathers == null || fathers.Length == 0)
				{
					myFather = new MyTreeNode2(foldername);
					myFather.IsFolder = true;
					Nodes.Insert(0, myFather);
				}
				else {
					myFather = (MyTreeNode2)fathers[0];
				}
			}

			searchPattern = "*.*";
			try
			{
				// Subfolders are added before files, so within each level folders come first.
				foreach (string d in Directory.GetDirectories(abs_path))
				{
					MyTreeNode2 myNode = new MyTreeNode2(d.Substring(d.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1), MustTranslate);
					myNode.IsFolder = true;

					if (append)
					{
						myFather.Nodes.Add(myNode);
					}
					else
					{
						this.Nodes.Add(myNode);
					}
					recursiveFill(d, filepatterns, myNode, _extension);
				}

				foreach (string f in Directory.GetFiles(abs_path, searchPattern))
				{
					// Check for filename matching
					bool match = false;
					bool encrypted = false;
					string temp;
					// In SimStore mode a ".cy8" file is matched by its name without that
					// extension: "a.xml.cy8" is tested as "a.xml" and its node is flagged as
					// encrypted.
					if (Params.IS_SIMSTORE_SCENARIO && f.EndsWith(".cy8"))
					{
						encrypted = true;
						temp = Path.GetFileNameWithoutExtension(f);
					}
					else
						temp = f;

					foreach (string filepattern in filepatterns)
					{
						string pattern = filepattern;
						// Matching is a case-insensitive suffix test after one leading "*" is
						// removed, so "*.xml" accepts "A.XML".
						if (pattern.StartsWith("*")) pattern = pattern.Substring(1);
						pattern = pattern.ToUpper();
						if (temp.ToUpper().EndsWith(pattern)) match = true;
					}
					if (match)
					{
						string filename = System.IO.Path.GetFileName(temp);
						if (!_extension) filename = Path.GetFileNameWithoutExtension(temp);
						bool found = false;
						// Check if the other datatype already exists (if so even have it twice for the encryption dialog).
						if (Params.IS_SIMSTORE_SCENARIO)
						{
							// An existing sibling file node with the same Tag absorbs the second
							// copy and is flagged as encrypted, so a name with both variants gets
							// a single node.
							foreach (MyTreeNode2 node in (append ? myFather.Nodes : this.Nodes))
							{
								if (!node.IsFolder && node.Tag as string == filename)
								{
									found = true;
									node.IsEncrypted = true; // if we already have added this and now we iterate over the .cy8-files we clearly want to mark this node as encrypted since the unencrypted is showed (and vice verca).
									break;
								}
							}
						}
						if (!found)
						{
							MyTreeNode2 myNode = new MyTreeNode2(filename, encrypted, MustTranslate);
							myNode.IsFolder = false;
							if (append)
							{
								myFather.Nodes.Add(myNode);
							}
							else
							{
								this.Nodes.Add(myNode);
							}
						}
					}
				}
			}
			catch (DirectoryNotFoundException dne)
			{
				dne.ToString();
			}
			catch (FileNotFoundException fne)
			{
				fne.ToString();
			}
			catch (Exception e)
			{
				Params.log("(MyFileTreeView.cs) fill() " + e.ToString());
			}
		}

		private void recursiveFill(string dirpath, string[] filepatterns, MyTreeNode2 NodeToFillUnder, bool _extension)
		{
			foreach (string d in Directory.GetDirectories(dirpath))
			{
				MyTreeNode2 myNode = new MyTreeNode2(d.Substring(d.LastIndexOf(System.IO.Path.DirectorySeparatorChar) + 1), MustTranslate);
				myNode.IsFolder = true;
				NodeToFillUnder.Nodes.Add(myNode);
				recursiveFill(d, filepatterns, myNode, _extension);
			}

			foreach (string f in Directory.GetFiles(dirpath, searchPattern))
			{
				// Check for filename matching
				bool match = false;
				bool encrypted = false;

				string temp;
				if (Params.IS_SIMSTORE_SCENARIO && f.EndsWith(".cy8"))
				{
					encrypted = true;
					temp = Path.GetFileNameWithoutExtension(f);
				}
				else
					temp = f;

				foreach (string filepattern in filepatterns)
				{
					string pattern = filepattern;
					if (pattern.StartsWith("*")) pattern = pattern.Substring(1);
					pattern = pattern.ToUpper();
					if (temp.ToUpper().EndsWith(pattern)) match = true;
				}
				if (match)
				{
					string filename = System.IO.Path.GetFileName(temp);
					if (!_extension) filename = Path.GetFileNameWithoutExtension(temp);
					bool found = false;
					// Check if the other datatype already exists (if so even have it twice for the encryption dialog).
					if (Params.IS_SIMSTORE_SCENARIO)
					{
						// Unlike the top level, this sibling check does not skip folder nodes.
						foreach (MyTreeNode2 node in NodeToFillUnder.Nodes)
						{
							if (node.Tag as string == filename)
							{
								found = true;
								node.IsEncrypted = true; // if we already have added this and now we iterate over the .cy8-files we clearly want to mark this node as encrypted since the unencrypted is showed (and vice verca).
								break;
							}
						}
					}
					if (!found)
					{
						MyTreeNode2 myNode = new MyTreeNode2(filename, encrypted, MustTranslate);
						myNode.IsFolder = false;
						NodeToFillUnder.Nodes.Add(myNode);
					}
				}
			}

		}


		/// <summary>
		/// Walks the path one separator-delimited segment at a time. A child matches when its Tag
		/// equals the segment or its Text equals the remaining path, and a matched child is
		/// expanded. If no child matches at a level, the next segment is searched at that same
		/// level. For "Cat\\Item", the child tagged "Cat" is expanded and its children are searched
		/// for "Item". Returns false if the last segment is not found.
		/// </summary>
		public bool setSelectedNodeFromPath(string path)
		{
			TreeNodeCollection nodes = null;
			TreeNode concerningNode = null;
			int ind = -1;
			while ((ind = path.IndexOf(this.PathSeparator)) != -1)
			{
				string folder = path.Substring(0, ind);
				path = path.Substring(ind + 1);
				if (concerningNode == null)
					nodes = this.Nodes;
				else
					nodes = concerningNode.Nodes;
				foreach (TreeNode chn in nodes)
				{
					if ((chn.Tag != null && ((string)chn.Tag).Equals(folder, StringComparison.OrdinalIgnoreCase)) ||
						(chn.Text != null && (chn.Text.Equals(path, StringComparison.OrdinalIgnoreCase))))
					{
						chn.Expand();
						concerningNode = chn;
						break;
					}
				}
			}
			if (concerningNode == null)
				nodes = this.Nodes;
			else
				nodes = concerningNode.Nodes;
			foreach (TreeNode chn in nodes)
			{
				if ((chn.Tag != null && ((string)chn.Tag).Equals(path, StringComparison.OrdinalIgnoreCase)) ||
					(chn.Text != null && (chn.Text.Equals(path, StringComparison.OrdinalIgnoreCase))))
				{
					this.SelectedNode = chn;
					this.PerformLayout();
					return true;
				}
			}
			return false;
		}

		#region events from treeview
		/// <summary>
		/// Clears the previous node's highlight and open-folder image. For a file it raises
		/// FileSelected, or FileSelectedEx only when FileSelected has no subscribers. For a folder
		/// it raises FolderSelected and then marks the folder.
		/// </summary>
		protected void OnTreeSelectChanged(object sender, TreeViewEventArgs e)
		{
			// Select the clicked node
			if (lastSelected != null)
			{
				lastSelected.BackColor = this.back_color;
				if (lastSelected.ImageIndex == TreeViewUtils.folderOpen) 
					lastSelected.ImageIndex = TreeViewUtils.folderClosed;
			}

			lastSelected = (MyTreeNode2)e.Node;

			if (!lastSelected.IsFolder)
			{
				if (FileSelected != null)
					FileSelected(this, this.GetFullPath(lastSelected));
				else if (FileSelectedEx != null)
					FileSelectedEx(this, this.GetFullPath(lastSelected), lastSelected.IsEncrypted);
			}

			if (FolderSelected != null && (lastSelected.IsFolder))
				FolderSelected(this, this.GetFullPath(lastSelected));

			if (lastSelected.IsFolder)
			{
				e.Node.BackColor = this.dirs_color;
				// The handler is detached while the folder is deselected so that clearing
				// SelectedNode does not re-enter this method; since folders never stay selected,
				// clicking the same folder again fires again.
				AfterSelect -= this.treeListener;
				SelectedNode.ImageIndex = TreeViewUtils.folderOpen;

				SelectedNode = null;
				AfterSelect += this.treeListener;
			}			
		}


		/// <summary>
		/// Uses Tags, not Texts, so paths stay untranslated: a root tagged "Cat" with a child
		/// tagged "Item" gives "Cat\\Item".
		/// </summary>
		public string GetFullPath(TreeNode node)
		{
			List<string> path = new List<string>();

			do
			{
				path.Add(node.Tag as string);
				node = node.Parent;
			} while (node != null);

			path.Reverse();

			return string.Join(System.IO.Path.DirectorySeparatorChar.ToString(), path.ToArray());
		}
		#endregion

		#region drawtext stuff
		// TEXT DRAWING FUNCTIONS

		public void displayBgText(bool val, string text)
		{
			displayText = val;
			displayString = text;
		}

		/// <summary>
		/// Fills the client area white and draws the message in light gray at size 14, centered
		/// both ways.
		/// </summary>
		private void drawText()
		{
			if (displayText == true && true)
			{
				// draw centered the text
				Graphics g = this.CreateGraphics();
				Font gt = new Font(this.Font.FontFamily.Name, 14);
				g.MeasureString(displayString, gt);
				StringFormat drawFormat = new StringFormat();
				drawFormat.LineAlignment = StringAlignment.Center;
				drawFormat.Alignment = StringAlignment.Center;
				g.FillRectangle(Brushes.White, this.ClientRectangle);
				g.DrawString(displayString, gt, Brushes.LightGray,
					this.ClientRectangle, drawFormat);
				g.Dispose();
				gt.Dispose();
			}
		}

		private const int WM_PAINT = 0xF;
		protected override void WndProc(ref Message m)
		{
			// The message is drawn before the base control handles the paint message, and again
			// from OnPaint and OnSizeChanged.
			if (m.Msg == WM_PAINT)
			{
				this.drawText();
			}
			base.WndProc(ref m);
		}
		protected override void OnSizeChanged(System.EventArgs e)
		{
			base.OnSizeChanged(e);
			this.drawText();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			this.drawText();
		}
		
		#endregion
	}

}
