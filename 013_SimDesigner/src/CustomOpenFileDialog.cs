using Microsoft.Win32;
using System.Collections.Generic;
using System.IO;
using UnifiedTools;

namespace SimDesigner
{
	public class CustomOpenFileDialog
	{
		private OpenFileDialog dialog;

		/// <summary>
		/// With a location, the start folder comes from saved settings and the filter is that
		/// location's. Without one, the dialog has neither.
		/// </summary>
		public CustomOpenFileDialog(FileLocationEnum? location) {
			if (location.HasValue) {
				string initialDirectory = Globals.SettingsManager.Settings.FileLocations.GetPath(location.Value, true);
				Setup(location.Value, initialDirectory);
			}
			else
				Setup();
		}

		public string InitialDirectory
		{
			get 
			{
                return dialog.InitialDirectory;
			}

			set
			{
				dialog.InitialDirectory = value;
			}
		}

		void Setup() {
			dialog = new OpenFileDialog();
		}

		void Setup(FileLocationEnum location, string initialDirectory) {
			dialog = new OpenFileDialog();
			dialog.InitialDirectory = initialDirectory;
			dialog.Filter = FileLocationFilter.GetFilter(false, location);
		}

		/// <summary>
		/// Sets the dialog filter
		/// </summary>
		/// <param name="firstSuffixOnly">This parameter denotes if only the first suffix of a location will be included part of the search i.e. scenarios searches for .scnr, vice.scnr, etc.</param>
		/// <param name="locations">Input the locations you wish the dialog to search for suffixes</param>
		public void SetFilter(bool firstSuffixOnly, params FileLocationEnum[] locations) {
			dialog.Filter = FileLocationFilter.GetFilter(firstSuffixOnly, locations);
		}

		/// <summary>
		/// Same as SetFilter(false, locations).
		/// </summary>
		public void SetFilter(params FileLocationEnum[] locations) {
			dialog.Filter = FileLocationFilter.GetFilter(false, locations);
		}

		public void SetFilter(params FileSuffixEnum[] locations) {
			dialog.Filter = FileLocationFilter.GetFilter(false, locations);
		}

		public int FilterIndex {
			get{ return dialog.FilterIndex; }
			set{ dialog.FilterIndex = value; }
		}

        public bool Multiselect
        {
            get { return dialog.Multiselect; }
            set { dialog.Multiselect = value; }
        }

		public bool? ShowDialog() {
			return dialog.ShowDialog().Value;
		}

		public IEnumerable<FileInfo> Files {
			get {
				// One FileInfo per chosen name; the array is empty if nothing was chosen.
				FileInfo[] files = new FileInfo[dialog.FileNames.Length];

				for (int i = 0; i < dialog.FileNames.Length; i++) {
					files[i] = new FileInfo(dialog.FileNames[i]);
				}
				return files;
			}
		}

		public FileInfo File {
			get {
				return new FileInfo(dialog.FileName);
			}
		}
	}
}
