/*
 * Lists the scenario's media files and lets the user open, replace, remove or add them. Files is
 * the scenario's own MediaFiles collection, so changes made to it anywhere raise IsListEmpty
 * notifications here. Opening copies the file from its media folder into the temp folder and
 * launches it from there. Replacing browses for a new file of the same media type, swaps it in
 * inside one undo batch and points matching responses at the new name. Removal is refused while
 * the file appears in MediaFilesInUse.
 */
namespace SimDesigner.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO;
    using System.Windows;
    using Caliburn.Micro;
    using Zalrevel.ScenarioFileLib;
    using static Zalrevel.ScenarioFileLib.Enumerations;
    using static Zalrevel.ScenarioFileLib.UndoManagerAccess;
    using SimDesigner.ApplicationEvents;
    using SimDesigner.DataModels;
    using SimDesigner.Properties;
    using SimDesigner.Resources;
    using SimDesigner.ViewModels;

    public class MediaFilesListViewModel : ViewModelBase, IEditViewable
    {
        private readonly Scenario scenario;

        public MediaFilesListViewModel(Scenario scenario)
        {
            this.scenario = scenario;
            this.IsEditable = false;
            Globals.EventAggregator.SubscribeOnPublishedThread(this);
            this.Files.CollectionChanged += (o, t) =>
            {
                this.NotifyOfPropertyChange(() => IsListEmpty);
            };
        }

        public bool IsOkEnabled => true;

        public void CopyFrom(IEditViewable source, bool nowrap = false)
        {
            throw new NotImplementedException();
        }

        public void Clear()
        {
            throw new NotImplementedException();
        }

        public IEditViewable Clone()
        {
            throw new NotImplementedException();
        }

        public virtual void Detach()
        {
            Globals.EventAggregator.Unsubscribe(this);
        }

        public bool IsValid => true;

        public bool IsEditable { get; set; }

        public ObservableCollection<MediaResponseType> Files
        {
            get
            {
                // Returns the scenario's collection itself, not a copy.
                return this.scenario.MediaFiles;
            }
        }

        public bool IsListEmpty
        {
            get
            {
                return Files.Count <= 0;
            }
        }

        public void open(object o)
        {
            if (o != null && o is MediaResponseType)
            {
                string filename = (o as MediaResponseType).FileName;
                // LAB goes to the Lab folder, RADIOLOGY to Radiology and OtherMedia to Media; any
                // other media type falls back to Other.
                RootFolder loc = RootFolder.Other;
                switch ((o as MediaResponseType).MediaType)
                {
                    case MediaTypeEnum.LAB:
                        loc = RootFolder.Lab; break;
                    case MediaTypeEnum.RADIOLOGY:
                        loc = RootFolder.Radiology; break;
                    case MediaTypeEnum.OtherMedia:
                        loc = RootFolder.Media; break;
                }
                try
                {
                    Stream stream = new MemoryStream();
                    // The file is read into memory and written under the same name into the temp
                    // folder, which is the path launched below.
                    Storage.ReadFile(filename, ref stream, loc);
                    Storage.WriteFile(filename, stream, RootFolder.Temp, "");
                }
                catch
                {
                    // A failed read or write is reported with a message box.
                    Globals.MessageBox(SimDesigner.Resources.Application.MediaFilesListViewModel_TheMediaFileCantBeOpened, MessageBoxButton.OK);
                }
                
                var location = Path.Combine(Storage.GetFolderPath("", RootFolder.Temp), filename);
                Launch.Open(location);                    
            }
        }

        public void Update(object o)
        {
            if (o != null && o is MediaResponseType)
            {
                // The browse dialog is limited to the media type of the file being replaced; h is
                // the new media response it produces.
                ResourcesDialogViewModel.MediaFilesBrowse(Globals.Shell.GetScenario(), (o as MediaResponseType).MediaType, h => {

                    Globals.EventAggregator.PublishAsync(new ScenarioLoaded(), (f) => { return f(); });

                    // The removal, the addition and the response renames are grouped into one
                    // batch named UpdateMediaResponse.
                    using (UndoManager.CreateBatch("UpdateMediaResponse"))
                    {
                        scenario.MediaFiles.Remove(o as MediaResponseType);
                        this.Files.Remove(o as MediaResponseType);
                        scenario.MediaFiles.Add(h);

                        var fileName = (o as MediaResponseType).FileName;
                        // Responses may store the file name with or without its extension, so both
                        // forms are matched.
                        var fileNameNoExt = Path.GetFileNameWithoutExtension(fileName);

                        Globals.Shell.GetScenario().UpdateResponses((responses) =>
                        {
                            if (responses.MediaResponses != null)
                            {
                                foreach (var res in responses.MediaResponses.MediaResponseCol)
                                {
                                    // For example, replacing "xray.png" updates responses whose
                                    // file name is "xray.png" or "xray".
                                    if (fileName == res.FileName || fileNameNoExt == res.FileName)
                                    {                                      
                                        res.FileName = h.FileName;
                                        // The display name is replaced only when it equals the old
                                        // file name ignoring case, so a display name the user
                                        // changed is kept.
                                        if (string.Compare(res.DisplayName.PrimitiveValue, fileName, StringComparison.InvariantCultureIgnoreCase) == 0)
                                        {
                                            res.DisplayName.PrimitiveValue = res.FileName;
                                        }
                                    }
                                }
                            }
                        });
                    }
                });
            }
        }

        public void Remove(object o)
        {
            if (o != null && o is MediaResponseType)
            {
                var file = (o as MediaResponseType).FileName;

                // is this MediaResponse used anywhere?
                bool inUse = false;
                foreach (var response in this.scenario.MediaFilesInUse)
                {
                    // Compared without regard to case, so "Scan.PNG" in use blocks removal of
                    // "scan.png".
                    if (response.FileName.ToLowerInvariant() == file.ToLowerInvariant())
                    {
                        inUse = true;
                        break;
                    }
                }

                if (inUse)
                {
                    Globals.MessageBox(SimDesigner.Resources.Application.MediaFileListViewModel_TheMediaFileIsInUseCannotRemove, MessageBoxButton.OK);
                }
                else
                {
                    scenario.MediaFiles.Remove(o as MediaResponseType);
                    this.Files.Remove(o as MediaResponseType);
                }
            }
        }

        public void Add()
        {
            // New files are browsed as OtherMedia, and no callback is passed.
            ResourcesDialogViewModel.MediaFilesBrowse(Globals.Shell.GetScenario(), MediaTypeEnum.OtherMedia, null);
        }
    }
}
