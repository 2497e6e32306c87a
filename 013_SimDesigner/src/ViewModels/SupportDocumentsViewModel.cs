/*
 * Keeps a scenario's list of support documents and stages changes in a temporary folder until they
 * are committed into the scenario's support material folder. The constructor loads Items from the
 * scenario folder, then deletes and recreates the stage folder so staging starts empty. Browsed
 * files and web link shortcuts are written into the stage folder, and removals delete only the
 * staged copy. CopyFrom commits by comparing this list against another instance's list, deleting
 * and copying files, then reloading Items from disk. Previews open temporary copies, which Detach
 * deletes.
 */
namespace SimDesigner.ViewModels
{
    using SimDesigner.DataModels;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;

    public class SupportDocumentsViewModel : ViewModelBase, IEditViewable
    {
        /// <summary>
        /// Appended under the Temp root to form the stage folder path.
        /// </summary>
        const string SupportDocumentsStageFolderName = "SupportDocumentsStage";
        public ObservableCollectionEx<string> Items
        {
            get { return this.items; }
        }

        /// <summary>
        /// Holds bare file names, not paths; each is resolved against the stage folder or the
        /// scenario folder as needed.
        /// </summary>
        ObservableCollectionEx<String> items { get; set; } = new ObservableCollectionEx<string>();
        Scenario scenario;

        public ICommand AddDocumentCommand { get; set; }
        public ICommand OpenAddWebLinkCommand { get; set; }
        public ICommand RemoveDocumentCommand { get; set; }
        public ICommand PreviewDocumentCommand { get; set; }
        public ICommand EditDocumentCommand { get; set; }

        string stageFolder;
        string scenarioFolder;
        /// <summary>
        /// Temporary preview copies made by PreviewDocument, kept so Detach can delete them.
        /// </summary>
        List<string> _previewedFiles = new List<string>();

        public SupportDocumentsViewModel(Scenario scenario)
        {
            this.scenario = scenario;

            this.AddDocumentCommand = new DelegateCommand(
                a =>
                {
                    AddBrowsedDocument();
                },
                b => { return true; });

            this.OpenAddWebLinkCommand = new DelegateCommand(
                a =>
                {
                   AddWebLink();
                },
                b => { return true; });

            this.RemoveDocumentCommand = new DelegateCommand(
                a =>
                {
                    RemoveDocument(a.ToString());
                },
                b => { return true; });

            this.PreviewDocumentCommand = new DelegateCommand(
                a =>
                {
                    PreviewDocument(a.ToString());
                },
                b => { return true; });

            this.EditDocumentCommand = new DelegateCommand(
                a =>
                {
                    EditWebLink(a.ToString());
                },
                b => { return true; });

            // Acquire the stage and scenario folder and create if doesn't exist yet
            this.stageFolder = Storage.GetFolderPath(@"\" + SupportDocumentsStageFolderName, RootFolder.Temp);

            // The scenario folder is created here so later copies into it have a target.
            this.scenarioFolder = Storage.GetFolderPath("", RootFolder.SupportMaterial);
            if (!Directory.Exists(this.scenarioFolder))
            {
                Directory.CreateDirectory(this.scenarioFolder);
            }

            // Order matters: Items is read from the scenario folder first, then the stage folder
            // is wiped and recreated so no staged file from an earlier instance leaks into this
            // one.
            InitializeItemsFromScenario();
            CleanStageFolder();
            CreateStageFolder();

        }



        public bool IsValid
        {
            get { return true; }
        }

        public bool IsEditable
        {
            get { return true; }
        }

        public bool IsOkEnabled
        {
            get { return true; }
        }

        public void Clear()
        {

        }

        public IEditViewable Clone()
        {
            // Runs the full constructor, so the stage folder is deleted and recreated empty and
            // the clone's Items is reloaded from the scenario folder.
            return new SupportDocumentsViewModel(this.scenario);
        }

        public void CopyFrom(IEditViewable item, bool nowrap = false)
        {
            // Throws InvalidCastException if item is any other IEditViewable type.
            var from = (SupportDocumentsViewModel)item;

            // 1. Remove files between this and item
            foreach (var fileThis in this.Items)
            {
                string filename = "";

                try
                {
                    // Example: this lists a.pdf and b.txt, from lists b.txt and c.png; a.pdf is
                    // deleted from the scenario folder, then b.txt and c.png are copied in from
                    // the stage.
                    if (!from.Items.Contains(fileThis))
                    {
                        // Remove scenario version of file
                        filename = Path.Combine(this.scenarioFolder, fileThis);
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.Error(e, "Error removing file: " + filename);
                }
            }

            // 2. Copy new files from the stage
            foreach (var newFile in from.Items)
            {
                var dest = Path.Combine(this.scenarioFolder, newFile);
                // The source is this instance's stage folder. A name with no staged copy, such as
                // a document loaded from the scenario and left unchanged, makes File.Copy throw;
                // that is logged and the scenario file stays as it is.
                var source = Path.Combine(this.stageFolder, newFile);

                try
                {
                    // Overwrite is true so a restaged document replaces the scenario version.
                    File.Copy(source, dest, true);
                }
                catch (Exception e)
                {
                    Log.Error(e, "Error copying file: " + source + " to " + dest);
                }
            }

            // Reloading from disk makes Items match the scenario folder after the commit,
            // including any copy or delete that failed.
            this.InitializeItemsFromScenario();
        }

        public void Detach()
        {
            try
            {
                // Each delete has its own try so one file still locked by a viewer does not stop
                // the rest.
                foreach (var file in _previewedFiles)
                {
                    try
                    {
                        Log.Info("Removing preview file: " + file);
                        File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Failed to delete preview file");
                    }
                }
                // The list is cleared even when some deletes failed, so those files are not
                // retried later.
                _previewedFiles.Clear();
            }
            catch (Exception e)
            {
                Log.Error(e, "Error detaching SupportDocumentsViewModel");
            }
        }

        public void InitializeItemsFromScenario()
        {
            try
            {
                Items.Clear();

                // Directory.GetFiles is not recursive here, so only files directly in the folder
                // become items.
                var folder = Storage.GetFolderPath("", RootFolder.SupportMaterial);
                if (Directory.Exists(folder))
                {
                    foreach (var child in Directory.GetFiles(folder))
                        Items.Add(Path.GetFileName(child));
                }
                Items.SortAscending(o => o);
            }
            catch (Exception e)
            {
                Log.Error(e, "Error initializing support documents");
            }
        }

        private void CleanStageFolder()
        {
            try
            {
                // Recurse down the instance stage folder and remove all files
                if (Directory.Exists(stageFolder))
                {
                    // Recursive delete removes files and subfolders left by earlier instances; if
                    // it fails, CreateStageFolder finds the folder still there and leaves it.
                    Directory.Delete(this.stageFolder, true);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Error cleaning stage folder");
            }
        }

        private void CreateStageFolder()
        {
            try
            {
                if (!Directory.Exists(stageFolder))
                {
                    Directory.CreateDirectory(stageFolder);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Error creating stage folder");
            }
        }

        private void AddBrowsedDocument()
        {
            try
            {
                var dlg = new Microsoft.Win32.OpenFileDialog();
                // The filter alternates label and pattern: the first pair lists the supported
                // document types and the second matches all files.
                dlg.Filter = Resources.Application.ResourceManager.GetString("FileFilter_SupportedDocuments") + "|*.pdf;*.xps;*.txt;*.htm;*.html;*.jpg;*.jpeg;*.bmp;*.gif;*.png" +
                             "|" + Resources.Application.ResourceManager.GetString("FileFilter_AllFiles") + "|*.*";
                dlg.Title = Globals.Shell.IsTheme ?
                            Resources.Application.ResourceManager.GetString("OpenFileDialog_SupportDocuments_Title_Theme") :
                            Resources.Application.ResourceManager.GetString("OpenFileDialog_SupportDocuments_Title_Scenario");
                dlg.Multiselect = true;
                if (dlg.ShowDialog() == true)
                {
                    foreach (var selectedFilename in dlg.FileNames)
                    {
                        // Save original filename and use this as the filename in the handouts folder
                        var filename = Path.GetFileName(selectedFilename);
                        // Only the file name is kept, so two selected files with the same name
                        // from different folders overwrite each other in the stage and give one
                        // list entry. An exception here ends the loop and skips the sort.
                        File.Copy(selectedFilename, Path.Combine(this.stageFolder, filename), true);
                        if (!Items.Contains(filename))
                        {
                            Items.Add(filename);
                        }
                    }
                }
                this.Items.SortAscending(o => o);
            }
            catch (Exception e)
            {
                Log.Error(e, "Error adding browsed support document");
            }
        }

        private void RemoveDocument(string filename)
        {
            try
            {
                // Only the staged copy is deleted; the scenario copy is deleted at commit because
                // its name is no longer in the list.
                var fullFilename = System.IO.Path.Combine(this.stageFolder, filename);
                if (System.IO.File.Exists(fullFilename))
                {
                    System.IO.File.Delete(fullFilename);
                }
                if (Items.Contains(filename))
                {
                    Items.Remove(filename);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Error removing support document");
                MessageBox.Show(Resources.Application.ResourceManager.GetString("Warning_FailedRemoveDocument"));
            }
        }

        private void PreviewDocument(string filename)
        {
            try
            {
                var fullFilename = System.IO.Path.Combine(this.stageFolder, filename);
                
                // If file missing from stage, check the scenario folder as a fallback
                if (!File.Exists(fullFilename))
                {
                    fullFilename = System.IO.Path.Combine(this.scenarioFolder, filename);
                }

                // Shortcut files are opened in place; any other file is copied to a new GUID name
                // in the system temp path, keeping its extension so the associated application is
                // chosen.
                if (fullFilename.ToLowerInvariant().EndsWith(".url") == false)
                {
                    // Make a copy of the file so that it can be read with sharing (otherwise next preview will fail because it's in use)
                    var newFullFilename = Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString() + Path.GetExtension(fullFilename));
                    // Recorded before the copy, so a failed copy still leaves a path for Detach to
                    // delete.
                    _previewedFiles.Add(newFullFilename);
                    File.Copy(fullFilename, newFullFilename);
                    System.Diagnostics.Process.Start(newFullFilename);
                }
                else
                {
                    System.Diagnostics.Process.Start(fullFilename);
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Error previewing support document");
            }
        }

        private void EditWebLink(string existingFilename)
        {
            // URL starts empty so the dialog still opens, with a blank address, if reading the
            // existing file fails.
            var vm = new EditWebLinkViewModel();
            vm.NewWebDocName = existingFilename;
            vm.NewWebDocURL = "";
            try
            {
                if (vm.NewWebDocName.ToLowerInvariant().EndsWith(".url"))
                {
                    // The check ignores case, so "Guide.URL" becomes "Guide".
                    vm.NewWebDocName = vm.NewWebDocName.Substring(0, vm.NewWebDocName.Length - ".url".Length);
                }
                var existingPath = Path.Combine(this.stageFolder, existingFilename);
                if (!File.Exists(existingPath))
                {
                    existingPath = Path.Combine(this.scenarioFolder, existingFilename);
                }
                var existingText = System.IO.File.ReadAllText(existingPath);
                var idx = existingText.IndexOf("=");
                vm.NewWebDocURL = existingText.Substring(idx + 1).Trim();
            }
            catch (Exception e)
            {
                Log.Error(e, "Error reading web link file");
            }

            // The handler must be set before ShowDialog so it is attached when the dialog closes.
            vm.Closed = (sender, canceled) =>
            {
                if (canceled == false)
                {
                    // Remove the old file and write the new one
                    RemoveDocument(existingFilename);
                    try
                    {
                        // Writes an Internet Shortcut: a section header line, then a URL= line,
                        // under whatever name the dialog leaves in NewWebDocName.
                        File.WriteAllText(Path.Combine(this.stageFolder, vm.NewWebDocName), $"[InternetShortcut]{Environment.NewLine}URL={vm.NewWebDocURL}");
                        if (!Items.Contains(vm.NewWebDocName))
                        {
                            Items.Add(vm.NewWebDocName);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Failed to write web link");
                    }
                }
            };

            Globals.WindowManager.ShowDialog(vm);
        }

        private void AddWebLink()
        {
            var vm = new EditWebLinkViewModel();

            vm.Closed = (sender, canceled) =>
            {
                if (canceled == false)
                {
                    try
                    {
                        // Same write as in EditWebLink, with no old file to remove; a failure is
                        // also shown to the user.
                        File.WriteAllText(Path.Combine(this.stageFolder, vm.NewWebDocName), $"[InternetShortcut]{Environment.NewLine}URL={vm.NewWebDocURL}");
                        if (!Items.Contains(vm.NewWebDocName))
                        {
                            Items.Add(vm.NewWebDocName);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(e, "Failed to write web link");
                        MessageBox.Show(Resources.Application.ResourceManager.GetString("Warning_FailedSaveWebLink"));
                    }
                }
            };

            Globals.WindowManager.ShowDialog(vm);
        }
    }
}
