/*
 * Wraps a shared save-file dialog: the caller gets a starting folder from the settings' file
 * locations, shows the dialog, then writes to the chosen path. Each constructor looks up the
 * folder and passes it to Setup, which fills in the title, filter and default suffix. SetFilter
 * can replace the filter after that. ShowDialog stores the chosen path, and OpenFile,
 * SafeDirectory and SafeFileName read it only after CheckDialog passes.
 */
using System;
using System.Windows.Controls;
using Microsoft.Win32;
using System.IO;
using System.Windows;
using SimDesigner.ViewModels;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using System.Runtime.InteropServices;
using SimDesigner.DataModels;
using System.Security.Cryptography;
using UnifiedTools;

namespace SimDesigner
{
    /// <summary>
    /// Better file dialog
    /// </summary>
    public class CustomSaveFileDialog
    {
        private string title;
        private string initialDirectory;
        private string filter;
        private string extension;
        private string defaultFileName;

        public static string SaveFileDialog(string title, string path, string filename, string ext, string filter) => CommonDialogsLib.FileSaveDialog.SaveFileDialog(title, path, filename, ext, filter);

        public static bool CanShowDialog() => CommonDialogsLib.FileSaveDialog.CanShowDialog();

        /// <summary>
        /// Path from the last ShowDialog call; it is null before any call, and ShowDialog treats
        /// null or empty as cancelled.
        /// </summary>
        private string selectedFileSaveName;

        /// <summary>
        /// The three constructors differ only in how the starting folder is looked up: by manikin
        /// name, by scenario type name, or by the location alone.
        /// </summary>
        public CustomSaveFileDialog(string defaultFileName, FileLocationEnum location, ManikinNameEnum manikinName)
        {
            Setup(defaultFileName, location,
                 Globals.SettingsManager.Settings.FileLocations.GetManikinTypePath(location, manikinName.ToString()));
        }

        public CustomSaveFileDialog(string defaultFileName, FileLocationEnum location, ScenarioTypeEnum scenarioType)
        {
            Setup(defaultFileName, location,
                 Globals.SettingsManager.Settings.FileLocations.GetScenarioTypePath(location, scenarioType.ToString()));
        }

        public CustomSaveFileDialog(string defaultFileName, FileLocationEnum location)
        {
            Setup(defaultFileName, location,
                 Globals.SettingsManager.Settings.FileLocations.GetPath(location, true));
        }
        /// <summary>
        /// The filter and the default suffix both come from one location, so a later SetFilter
        /// changes which files are listed but keeps this suffix.
        /// </summary>
        private void Setup(string defaultFileName, FileLocationEnum location, string initialDirectory)
        {
            title = Resources.Application.Win32SaveFileDialog_SaveFileAs;
            this.defaultFileName = defaultFileName;
            this.initialDirectory = initialDirectory;
            filter = FileLocationFilter.GetFilter(true, location);
            extension = FileLocationFilter.GetDefaultSuffix(location, true);
        }

        public void SetFilter(params FileLocationEnum[] locations)
        {
            filter = FileLocationFilter.GetFilter(true, locations);
        }

        public Nullable<bool> ShowDialog()
        {
            selectedFileSaveName = SaveFileDialog(title, initialDirectory, defaultFileName, extension, filter);
            // A non-empty path gives true and anything else gives false, so the nullable result is
            // never null.
            return !string.IsNullOrEmpty(selectedFileSaveName);
        }

        private void CheckDialog()
        {
            // The prepared exception is thrown when CanShowDialog returns false, and it also
            // replaces any exception CanShowDialog throws; the stored path is not checked.
            var e = new Exception("Can not call OpenFile/SafeFileName before calling ShowDialog");
            try
            {
                if (CanShowDialog() == false)
                    throw e;
            }
            catch { throw e; }
        }

        public Stream OpenFile()
        {
            CheckDialog();
            // FileMode.Create creates the file, or truncates an existing one at the chosen path.
            return new FileStream(selectedFileSaveName, FileMode.Create, FileAccess.ReadWrite, FileShare.ReadWrite);
        }

        public string SafeDirectory
        {
            get
            {
                CheckDialog();
                // For a chosen path a\b\run.xml this gives a\b, and SafeFileName gives run.xml.
                return Path.GetDirectoryName(selectedFileSaveName);
            }
        }
        public string SafeFileName
        {
            get
            {
                CheckDialog();
                return Path.GetFileName(selectedFileSaveName);
            }
        }
    }
}
