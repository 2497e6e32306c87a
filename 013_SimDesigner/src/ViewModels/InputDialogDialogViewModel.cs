/*
 * Edits a single input dialog definition inside a scenario: the constructors bind either a new
 * dialog or an existing one, and most property setters write straight into that dialog object
 * while raising change notifications for the WPF view. The button texts are the one exception:
 * they are copied into an editable list of items by Wrap and written back only by Unwrap when Ok
 * succeeds. A media section lets the user pick an embedded scenario file or type an external URL;
 * the MediaFileName setter resolves the full path or URL and decides which preview (image, media
 * player, web, or none) the view should show. Reporter roles are edited in a nested checked-items
 * dialog, and closing raises Closed with the Canceled flag so the caller knows whether to keep the
 * result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

using Caliburn.Micro;

using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using SimDesigner.Areas.Application.ViewModels;
using SimDesigner.DataModels;
using System.ComponentModel.DataAnnotations;

namespace SimDesigner.ViewModels
{
    public class InputDialogDialogViewModel : ViewModelBase, IDataErrorInfo, IEnterKey, IEscapeKey
    {
        /// <summary>
        /// The scenario's existing dialogs, used only to reject a duplicate name.
        /// </summary>
        private InputDialogsType dialogs;
        private SimDesigner.DataModels.Scenario scenario;
        /// <summary>
        /// Name the dialog had when editing began; null for a new dialog, which makes the duplicate
        /// check compare against every existing dialog.
        /// </summary>
        private string orgName;
        private InputDialogType dialog;
        private ObservableCollection<IndexedStringItem> buttons = new ObservableCollection<IndexedStringItem>();
        private IndexedStringItem currentButton;
        /// <summary>
        /// Starts true so that any close other than a successful Ok reports the dialog as canceled.
        /// </summary>
        private bool canceled = true;
        private bool imageFailed = false;
        private bool mediaFailed = false;
        private ObservableCollection<String> mediaFiles = new ObservableCollection<String>();
        private int selectedMediaIndex = 0;
        private MediaChoiceEnum mediaChoice = MediaChoiceEnum.Embeddedmedia;
        /// <summary>
        /// Lower-cased copy of the media file name, so the extension checks match regardless of
        /// case; empty when no valid file is set.
        /// </summary>
        private string lowerMediaFileName = "";
        private List<string> propertiesWithErrors = new List<string>();
        private string error = null;

        private bool isOkEnabled = true;

        /// <summary>
        /// Height-to-width factor applied when MediaHeight changes; any value of zero or below
        /// disables the scaling, and every new media file name resets it to -1.
        /// </summary>
        public double MediaRatio = -1;


        /// <summary>
        /// Creates a new dialog with a single "OK" button and single registration. If the scenario
        /// has no reporter roles, it is shown on the instructor client by default, because
        /// otherwise no recipient could be chosen for it.
        /// </summary>
        public InputDialogDialogViewModel(SimDesigner.DataModels.Scenario _scenario)
        {
            PopulateColorItems();
            scenario = _scenario;
            dialogs = scenario.ScenarioFile.InputDialogs;
            dialog = new InputDialogType();
            dialog.Buttons.TextCol.Add("OK");
            dialog.AllowMultipleRegistrators = false;
            if (!ReporterRolesDefined())
            {
                Dialog.ShowOnInstructorClient = true;
            }
            Wrap();
            BuildMediaList();
            // The media list is rebuilt whenever the scenario's media files change; the WPF weak
            // event manager is used so this view model does not keep the scenario's collection
            // alive through the handler.
            System.Collections.Specialized.CollectionChangedEventManager.AddHandler(scenario.MediaFiles, (s, e) => { BuildMediaList(); });
        }

        /// <summary>
        /// Edits or copies an existing dialog; orgName is captured before any change so the
        /// duplicate-name check lets the dialog keep its own name.
        /// </summary>
        public InputDialogDialogViewModel(SimDesigner.DataModels.Scenario _scenario, InputDialogType _dialog, bool editing = false)
        {
            PopulateColorItems();
            scenario = _scenario;
            dialogs = scenario.ScenarioFile.InputDialogs;
            dialog = _dialog;
            orgName = _dialog.DialogName;
            Editing = editing;
            if (Editing)
            {
                DisplayName = Resources.Application.WindowTitle_InputDialogDialogViewModelEdit;
            }
            Wrap();
            // BuildMediaList must run before MediaFileName is assigned: it selects the matching
            // list index, and the MediaFileName setter needs that index to look up the embedded
            // file's media type.
            BuildMediaList();
            System.Collections.Specialized.CollectionChangedEventManager.AddHandler(scenario.MediaFiles, (s, e) => { BuildMediaList(); });

            if (dialog.IsValidMediaFileName)
            {
                // The choice is set from the stored name first so the MediaFileName setter below
                // treats it as a URL or as an embedded file correctly.
                DetermineIfExternal(dialog.MediaFileName);
                MediaFileName = dialog.MediaFileName;
            }
            else
            {
                MediaFileName = null;
            }
        }

        /// <summary>
        /// Any string that System.Uri accepts as an absolute URI counts as external media; a plain
        /// file name such as "scan.png" throws UriFormatException and is treated as embedded.
        /// </summary>
        private void DetermineIfExternal(String name)
        {
            try
            {
                Uri uri = new Uri(name);
                mediaChoice = MediaChoiceEnum.Externalmedia;
            }
            catch (UriFormatException e)
            {
                mediaChoice = MediaChoiceEnum.Embeddedmedia;
            }
        }

        /// <summary>
        /// Copies the dialog's button texts into the editable list bound to the view; the dialog
        /// itself is not touched until Unwrap.
        /// </summary>
        private void Wrap()
        {
            buttons.Clear();

            foreach (String text in dialog.Buttons.TextCol)
            {
                buttons.Add(new IndexedStringItem(text));
            }
        }

        /// <summary>
        /// Replaces the dialog's button texts with the current list, in list order; called only
        /// from Ok, so button edits are lost on cancel.
        /// </summary>
        private void Unwrap()
        {
            dialog.Buttons.TextCol.Clear();
            foreach (IndexedStringItem item in buttons)
            {
                dialog.Buttons.TextCol.Add(item.Text);
            }
        }

        public InputDialogType Dialog
        {
            get { return dialog; }
        }

        public bool Editing { get; set; }

        /// <summary>
        /// Shows a message box and returns false when the name is blank or already used by another
        /// dialog in the scenario. The comparison is the exact string ==, so names differing only
        /// in case count as distinct.
        /// </summary>
        bool CheckDialogName()
        {
            if (String.IsNullOrWhiteSpace(DialogName))
            {
                Globals.MessageBox(Resources.Application.InputDialogDialogViewModel_DialogNameCannotBeEmpty, DisplayName, MessageBoxButton.OK);
                return false;
            }

            if (dialogs != null)
            {
                // An unchanged name while editing skips the scan, otherwise the dialog would find
                // itself in the collection and be rejected.
                if (orgName == null || DialogName != orgName)
                {
                    foreach (InputDialogType tempDialog in dialogs.InputDialogCol)
                    {
                        if (tempDialog.DialogName == DialogName)
                        {
                            Globals.MessageBox(Resources.Application.InputDialogDialogViewModel_DialogAlreadyExists, DisplayName, MessageBoxButton.OK);
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Mandatory
        /// </summary>
        public String DialogName
        {
            get { return dialog.DialogName; }
            set
            {
                dialog.DialogName = value;
                NotifyOfPropertyChange(() => DialogName);
            }
        }

        /// <summary>
        /// Returns null when the dialog has no title object; the setter writes into the existing
        /// title object and raises no notification when the value is unchanged.
        /// </summary>
        public String Title
        {
            get
            {
                if (dialog.Title == null)
                {
                    return null;
                }
                return dialog.Title.PrimitiveValue;
            }
            set
            {
                if (dialog.Title.PrimitiveValue == value)
                {
                    return;
                }
                dialog.Title.PrimitiveValue = value;
                NotifyOfPropertyChange(() => Title);
            }
        }

        public String Content
        {
            get
            {
                if (dialog.Content == null)
                {
                    return null;
                }
                return dialog.Content.PrimitiveValue;
            }
            set
            {
                if (dialog.Content.PrimitiveValue == value)
                {
                    return;
                }
                dialog.Content.PrimitiveValue = value;
                // Clearing the content also turns off HTML rendering, so an empty body is never
                // flagged as HTML.
                if (value == "")
                {
                    ShowAsHtml = false;
                }
                NotifyOfPropertyChange(() => Content);
            }
        }


        public bool ShowAsHtml
        {
            get { return dialog.ContentIsHtml; }
            set
            {
                if (dialog.ContentIsHtml == value)
                {
                    return;
                }
                dialog.ContentIsHtml = value;
                NotifyOfPropertyChange(() => ShowAsHtml);
            }
        }

        /// <summary>
        /// The getter gives "" rather than null when no valid name is stored. The setter is the
        /// central media step: it validates external URLs, clears all previews, stores or
        /// invalidates the name, resolves the full path, picks one preview, and notifies every
        /// dependent property.
        /// </summary>
        public String MediaFileName
        {
            get
            {
                if (dialog.IsValidMediaFileName)
                {
                    return dialog.MediaFileName;
                }
                return "";
            }
            set
            {
                bool externalWebsite = true;
                // Only an external choice is checked as a URL; a value System.Uri rejects is
                // handled below exactly like an empty value.
                if (MediaChoice == MediaChoiceEnum.Externalmedia && !String.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        Uri uri = new Uri(value);
                    }
                    catch (Exception e)
                    {
                        // Presumably not a valid url
                        externalWebsite = false;
                    }
                }

                // All preview state is reset first so a previous file's failure flags or paths
                // never carry over to the new file.
                MediaRatio = -1;
                mediaFailed = false;
                imageFailed = false;
                FullMediaFileName = null;
                FullWebFileName = null;
                FullImageFileName = null;

                if (String.IsNullOrWhiteSpace(value) ||
                    !externalWebsite)
                {
                    dialog.IsValidMediaFileName = false;
                    lowerMediaFileName = "";
                    dialog.IsValidMediaHeight = false;
                    dialog.IsValidMediaWidth = false;
                }
                else
                {
                    dialog.MediaFileName = value;
                    lowerMediaFileName = value.ToLower();
                    // Reads the size getters, which fall back to 100 when unset, and writes them
                    // back so the stored size matches what the view shows.
                    dialog.MediaHeight = (uint)MediaHeight;
                    dialog.MediaWidth = (uint)MediaWidth;
                    String fullFileName = "";
                    if (MediaChoice == MediaChoiceEnum.Externalmedia)
                    {
                        fullFileName = value;
                    }
                    else if (dialog.IsValidMediaFileName && SelectedMediaIndex >= 1)
                    {
                        // The media type picks the first folder tried: images in Lab, MEDIA in
                        // Radiology, Web in Media.
                        switch (Globals.Shell.GetScenario().MediaFiles[SelectedMediaIndex - 1].MediaType)
                        {
                            case MediaTypeEnum.Image:
                                fullFileName = Storage.GetFolderPath(dialog.MediaFileName, RootFolder.Lab);
                                break;
                            case MediaTypeEnum.MEDIA:
                                fullFileName = Storage.GetFolderPath(dialog.MediaFileName, RootFolder.Radiology);
                                break;
                            case MediaTypeEnum.Web:
                                fullFileName = Storage.GetFolderPath(dialog.MediaFileName, RootFolder.Media);
                                break;
                        }
                        // If the file is not found in the folder chosen by its type, the Lab,
                        // Radiology and Media folders are tried in that order; the last candidate
                        // is kept even if it does not exist either.
                        if (!System.IO.File.Exists(fullFileName))
                        {
                            fullFileName = Storage.GetFolderPath(dialog.MediaFileName, RootFolder.Lab);
                            if (!System.IO.File.Exists(fullFileName))
                            {
                                fullFileName = Storage.GetFolderPath(dialog.MediaFileName, RootFolder.Radiology);
                                if (!System.IO.File.Exists(fullFileName))
                                {
                                    fullFileName = Storage.GetFolderPath(dialog.MediaFileName, RootFolder.Media);
                                }
                            }
                        }
                    }

                    // Backslashes become forward slashes so the path can be used by the view as a
                    // URI-style source.
                    fullFileName = fullFileName.Replace('\\', '/');

                    // Exactly one preview path is set, in priority image, then media, then web; a
                    // file matching none leaves all three null and CanShowNoPreviewAvailable
                    // becomes true.
                    if (CanShowImage)
                    {
                        FullImageFileName = fullFileName;
                    }
                    else if (CanShowMedia)
                    {
                        FullMediaFileName = fullFileName;
                    }
                    else if (CanShowWeb)
                    {
                        FullWebFileName = fullFileName;
                    }

                }

                NotifyOfPropertyChange(() => MediaFileName);
                NotifyOfPropertyChange(() => FullWebFileName);
                NotifyOfPropertyChange(() => FullMediaFileName);
                NotifyOfPropertyChange(() => FullImageFileName);

                NotifyOfPropertyChange(() => ShowHeight);
                NotifyOfPropertyChange(() => ShowWidth);
                NotifyOfPropertyChange(() => CanShowImage);
                NotifyOfPropertyChange(() => CanShowMedia);
                NotifyOfPropertyChange(() => CanShowWeb);
                NotifyOfPropertyChange(() => CanShowNoPreviewAvailable);

            }
        }
        /// <summary>
        /// Resolved preview sources for the view; these auto-properties raise no change
        /// notification themselves, so whoever assigns them must notify.
        /// </summary>
        public String FullMediaFileName { get; set; }
        public String FullWebFileName { get; set; }

        public String FullImageFileName { get; set; }

        /// <summary>
        /// Rebuilds the picker list as the "no file" entry followed by each scenario media file
        /// name, then reselects the current file or falls back to index 0. Selecting a different
        /// index runs the SelectedMediaIndex setter, which reassigns MediaFileName.
        /// </summary>
        private void BuildMediaList()
        {
            MediaFiles.Clear();
            MediaFiles.Add(Resources.GUI.NoFile);
            foreach (MediaResponseType s in scenario.MediaFiles)
            {
                MediaFiles.Add(s.FileName);
            }
            NotifyOfPropertyChange(() => MediaFiles);

            int index = MediaFiles.IndexOf(MediaFileName);
            if (index >= 0)
            {
                SelectedMediaIndex = index;
            }
            else
            {
                SelectedMediaIndex = 0;
            }
        }

        public ObservableCollection<String> MediaFiles
        {
            get { return mediaFiles; }
        }

        /// <summary>
        /// Matches by extension only and is case-sensitive, so callers pass the lower-cased name.
        /// </summary>
        private bool IsImageFile(String fileName)
        {
            if (fileName.EndsWith(".png") ||
                fileName.EndsWith(".jpg") ||
                fileName.EndsWith(".jpeg") ||
                fileName.EndsWith(".bmp") ||
                fileName.EndsWith(".gif"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// True for a valid name with an image extension whose preview has not reported failure.
        /// </summary>
        public bool CanShowImage
        {
            get
            {
                return (dialog.IsValidMediaFileName &&
                    !ImageFailed &&
                    IsImageFile(lowerMediaFileName));
            }
        }




        /// <summary>
        /// Extensions handled by the media player preview; the name is expected in lower case.
        /// </summary>
        private bool IsMediaFile(String fileName)
        {
            if (fileName.EndsWith(".mpg") ||
                fileName.EndsWith(".mpeg") ||
                fileName.EndsWith(".mp3") ||
                fileName.EndsWith(".mp4") ||
                fileName.EndsWith(".wma") ||
                fileName.EndsWith(".wmv") ||
                fileName.EndsWith(".avi") ||
                fileName.EndsWith(".wav") ||
                fileName.EndsWith(".264"))
            {
                return true;
            }

            return false;
        }

        public bool CanShowMedia
        {
            get
            {
                return (dialog.IsValidMediaFileName &&
                    !MediaFailed &&
                    IsMediaFile(lowerMediaFileName));
            }
        }



        public bool CanShowWeb
        {
            get
            {
                return (dialog.IsValidMediaFileName &&
                    MediaChoice == MediaChoiceEnum.Externalmedia &&
                    !IsImageFile(lowerMediaFileName) &&
                    !IsMediaFile(lowerMediaFileName));
            }
        }

        /// <summary>
        /// True when a valid file is set but no preview fits, for example an embedded ".pdf" or an
        /// image whose preview reported failure.
        /// </summary>
        public bool CanShowNoPreviewAvailable
        {
            get
            {
                return (dialog.IsValidMediaFileName &&
                    !CanShowImage &&
                    !CanShowMedia &&
                    !CanShowWeb);
            }
        }

        /// <summary>
        /// Height stays visible after a media failure even when no valid name is set.
        /// </summary>
        public bool ShowHeight
        {
            get { return dialog.IsValidMediaFileName || MediaFailed; }
        }

        /// <summary>
        /// Width is offered only when the file is neither an image nor a media file.
        /// </summary>
        public bool ShowWidth
        {
            get { return (dialog.IsValidMediaFileName && !IsImageFile(dialog.MediaFileName) && !IsMediaFile(dialog.MediaFileName)); }
        }

        /// <summary>
        /// Returns 100 when no height is stored. Setting a value below 1 marks the stored height
        /// invalid, so the getter falls back to 100 again.
        /// </summary>
        public int MediaHeight
        {
            get
            {
                if (!dialog.IsValidMediaHeight)
                {
                    return 100;
                }
                return (int)dialog.MediaHeight;
            }
            set
            {
                if (value < 1)
                {
                    dialog.IsValidMediaHeight = false;
                }
                else
                {
                    dialog.MediaHeight = (uint)value;
                    // With a positive ratio, width follows height; e.g. height 200 and ratio 1.5
                    // set width to 300 through the MediaWidth setter.
                    if (MediaRatio > 0)
                    {
                        MediaWidth = (int)(value * MediaRatio);
                    }
                }
                NotifyOfPropertyChange(() => MediaHeight);
            }
        }

        /// <summary>
        /// Same rules as MediaHeight: defaults to 100, and a value below 1 marks the stored width
        /// invalid.
        /// </summary>
        public int MediaWidth
        {
            get
            {
                if (!dialog.IsValidMediaWidth)
                {
                    return 100;
                }
                return (int)dialog.MediaWidth;
            }
            set
            {
                if (value < 1)
                {
                    dialog.IsValidMediaWidth = false;
                }
                else
                {
                    dialog.MediaWidth = (uint)value;
                }
                NotifyOfPropertyChange(() => MediaWidth);
            }
        }

        /// <summary>
        /// Set by the view when the image preview cannot load; a failure drops the image path so
        /// CanShowNoPreviewAvailable can take over.
        /// </summary>
        public bool ImageFailed
        {
            get { return imageFailed; }
            set
            {
                imageFailed = value;
                if (imageFailed)
                {
                    FullImageFileName = null;
                }
                NotifyOfPropertyChange(() => FullImageFileName);
                NotifyOfPropertyChange(() => ShowHeight);
                NotifyOfPropertyChange(() => ShowWidth);
                NotifyOfPropertyChange(() => CanShowImage);
                NotifyOfPropertyChange(() => CanShowNoPreviewAvailable);
            }
        }

        /// <summary>
        /// Set by the view when the media preview cannot load; a failure drops the media path and
        /// updates the dependent visibility flags.
        /// </summary>
        public bool MediaFailed
        {
            get { return mediaFailed; }
            set
            {
                mediaFailed = value;
                if (mediaFailed)
                {
                    FullMediaFileName = null;
                }
                NotifyOfPropertyChange(() => FullMediaFileName);
                NotifyOfPropertyChange(() => ShowHeight);
                NotifyOfPropertyChange(() => ShowWidth);
                NotifyOfPropertyChange(() => CanShowMedia);
                NotifyOfPropertyChange(() => CanShowNoPreviewAvailable);
            }
        }

        /// <summary>
        /// An unchanged value returns at once. Index 0 clears the file only for embedded media,
        /// since an external URL is not chosen from this list; indexes outside the list change the
        /// selection but not the file name.
        /// </summary>
        public int SelectedMediaIndex
        {
            get
            {
                return selectedMediaIndex;
            }
            set
            {
                if (value == selectedMediaIndex)
                {
                    return;
                }

                // The field is stored before MediaFileName is set because that setter reads
                // SelectedMediaIndex to find the file's media type.
                selectedMediaIndex = value;

                if (selectedMediaIndex == 0)
                {
                    if (MediaChoice == MediaChoiceEnum.Embeddedmedia)
                    {
                        MediaFileName = "";
                    }
                }
                else if (selectedMediaIndex > 0 && selectedMediaIndex < mediaFiles.Count)
                {
                    MediaFileName = mediaFiles[selectedMediaIndex];

                }

                NotifyOfPropertyChange(() => SelectedMediaIndex);
                NotifyOfPropertyChange(() => MediaFileName);
                NotifyOfPropertyChange(() => FullMediaFileName);

            }
        }

        public bool AddTextInput
        {
            get { return dialog.UseTextInput; }
            set
            {
                dialog.UseTextInput = value;
                NotifyOfPropertyChange(() => AddTextInput);
            }
        }

        /// <summary>
        /// True only when the flag is both valid and set; setting false marks the value invalid
        /// instead of storing false.
        /// </summary>
        public bool PauseWhileShown
        {
            get { return (dialog.IsValidPauseWhileShown && dialog.PauseWhileShown); }
            set
            {
                if (value)
                {
                    dialog.PauseWhileShown = true;
                }
                else
                {
                    dialog.IsValidPauseWhileShown = false;
                }
                NotifyOfPropertyChange(() => PauseWhileShown);
            }
        }

        /// <summary>
        /// The view's list has "Default" at position 0, so stored index k maps to list position
        /// k+1; e.g. stored 2 shows as 3, and choosing 0 marks the color invalid.
        /// </summary>
        public int ColorIndex
        {
            get
            {
                if (!dialog.IsValidColorIndex)
                {
                    return 0;
                }
                return (int)dialog.ColorIndex + 1; // 0th slot is for Default
            }
            set
            {
                if (value < 1)
                {
                    dialog.IsValidColorIndex = false;
                }
                else
                {
                    dialog.ColorIndex = (uint)(value - 1); // 0th slot is for Default
                }
                NotifyOfPropertyChange(() => ColorIndex);
            }
        }
        /// <summary>
        /// Builds the color choices as pairs of label and color value: position 0 is the translated
        /// "Default" with "Transparent", then each color table entry labeled "1", "2", … in table
        /// order.
        /// </summary>
        void PopulateColorItems()
        {
            ColorItems = Globals.ColorTable.Select(x => new Tuple<String, String>((Globals.ColorTable.IndexOf(x) + 1).ToString(), x)).ToList();

            ColorItems.Insert(0, new Tuple<String,String>(Localization.TranslateGUI("Default"), "Transparent"));
        }
        public List<Tuple<String, String>> ColorItems { get; set; }


        /// <summary>
        /// Returns the command that, when invoked, changes the reporter roles
        /// </summary>
        public ICommand ReportRolesCommand
        {
            // A new command object is created on every read; invoking it opens the reporter role
            // selection.
            get
            {
                return new DelegateCommand(
                    (sel) =>
                    {
                        ChangeReportRoles();
                    });
            }
        }

        /// <summary>
        /// True only when the current scenario defines at least one reporter role.
        /// </summary>
        private bool ReporterRolesDefined()
        {
            return (Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles != null && Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol.Count > 0);
        }

        /// <summary>
        /// Opens a checked-items dialog listing the reporter roles plus a "PatientMonitor" entry,
        /// and an instructor-client entry when no role items exist. On OK the dialog's role ids and
        /// both show flags are rebuilt from the checked items.
        /// </summary>
        public void ChangeReportRoles()
        {

            List<CheckedItem> items = StandardCategoryPresentationWrapper.GetCheckedReporterRoles(dialog.ReporterRoleIds);
            if (items.Count == 0)
            {
                items.Add(new CheckedItem(Resources.Application.InputDialog_ShowOnTELRAVIO, Resources.Application.InputDialog_ShowOnTELRAVIO, dialog.ShowOnInstructorClient));
            }

            items.Add(new CheckedItem("PatientMonitor", "PatientMonitor", dialog.ShowOnPM));

            var vm = new SelectCheckedItemsDialogViewModel(Resources.Application.SelectReporterRoles_Title2, items);

            // The handler applies results only when the selection dialog was closed via OK; any
            // other close leaves the dialog unchanged.
            vm.Deactivated += (o, e) =>
            {
                if (e.WasClosed && vm.OKClicked)
                {
                    if (dialog.ReporterRoleIds == null)
                    {
                        dialog.ReporterRoleIds = new ReporterRoleIdsType();
                    }
                    dialog.ReporterRoleIds.ReporterRoleIdCol.Clear();
                    // Both show flags are reset first and set again only by checked items, so
                    // unchecking an entry clears its flag.
                    dialog.ShowOnInstructorClient = false;
                    dialog.ShowOnPM = false;
                    foreach (CheckedItem item in vm.Items)
                    {
                        if (item.IsChecked)
                        {
                            var val = item.Value;
                            // String values identify the two special entries; any other value is
                            // cast to uint and treated as a role id, and any checked role also
                            // shows the dialog on the instructor client.
                            if (val is string)
                            {
                                if ((string)val == "PatientMonitor")
                                {
                                    dialog.ShowOnPM = true;
                                }
                                else if ((string)val == Resources.Application.InputDialog_ShowOnTELRAVIO)
                                {
                                    dialog.ShowOnInstructorClient = true;
                                }
                            }
                            else
                            {
                                uint reporterRoleId = (uint)val;
                                dialog.ReporterRoleIds.ReporterRoleIdCol.Add(reporterRoleId);
                                dialog.ShowOnInstructorClient = true;
                            }
                        }
                    }
                    // An empty role list is stored as null rather than as an empty collection.
                    if (dialog.ReporterRoleIds.ReporterRoleIdCol.Count == 0)
                    {
                        dialog.ReporterRoleIds = null;
                    }
                    else if (dialog.ReporterRoleIds.ReporterRoleIdCol.Count == 1)
                    {
                        foreach (ReporterRoleType role in Globals.Shell.GetScenario().ScenarioInfo.ReporterRoles.ReporterRoleCol)
                        {
                            if (role.Id == dialog.ReporterRoleIds.ReporterRoleIdCol[0])
                            {
                                if (role.IsValidDefaultColorIndex && role.DefaultColorIndex != -1)
                                {
                                    ColorIndex = role.DefaultColorIndex + 1;
                                }
                                break;
                            }
                        }
                    }
                    NotifyOfPropertyChange(() => ReporterRolesText);
                }
                return Task.CompletedTask;
            };

            Globals.WindowManager.ShowDialog(vm);

        }

        /// <summary>
        /// Builds the summary text from the role ids plus extra labels; the instructor-client label
        /// is added only when no roles are defined, because otherwise roles already imply it.
        /// </summary>
        public String ReporterRolesText
        {
            get
            {
                List<string> extra = new List<string>();
                if (dialog.ShowOnInstructorClient && !ReporterRolesDefined())
                {
                    extra.Add(Resources.Application.InputDialog_ShowOnTELRAVIO);
                }
                if (dialog.ShowOnPM)
                {
                    extra.Add("PatientMonitor");
                }
                return StandardCategoryPresentationWrapper.GetReporterRolesText(dialog.ReporterRoleIds, extra);
            }
        }

        /// <summary>
        /// False when any button item reports a validation error.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (IndexedStringItem item in Buttons)
                {
                    if (!String.IsNullOrEmpty(item.Error))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public ObservableCollection<IndexedStringItem> Buttons
        {
            get { return buttons; }
        }

        public IndexedStringItem CurrentButton
        {
            get { return currentButton; }
            // Before switching, attribute-based validation runs on the button being left, checking
            // all its properties; then the selection flags on every button are refreshed.
            set
            {
                if (currentButton != null)
                {
                    var results = new List<ValidationResult>();
                    ValidationContext context = new ValidationContext(currentButton, serviceProvider: null, items: null);
                    Validator.TryValidateObject(currentButton, context, results, true);
                }
                currentButton = value;
                NotifyOfPropertyChange(() => CurrentButton);
                UpdateButtons();
            }
        }

        /// <summary>
        /// Called by the view when a button's editor gains focus, making that button current;
        /// repeats for the same item are ignored.
        /// </summary>
        public void OnGotFocus(IndexedStringItem item)
        {
            if (item != null && item != CurrentButton)
            {
                CurrentButton = item;
            }
        }

        public void Add()
        {
            // New buttons get a numbered default text based on the new count; e.g. with two
            // buttons the new one is "Button3".
            buttons.Add(new IndexedStringItem("Button" + (buttons.Count + 1).ToString()));
            NotifyOfPropertyChange(() => Buttons);
            NotifyOfPropertyChange(() => CanDelete);
        }

        /// <summary>
        /// Keeps at least one button; under the Caliburn.Micro naming convention this guards the
        /// Delete action.
        /// </summary>
        public bool CanDelete
        {
            get { return buttons.Count > 1; }
        }

        /// <summary>
        /// Removes the current button and selects its neighbour: the item that moved into its slot,
        /// or the new last item when the last one was removed. Does nothing when no button is
        /// current.
        /// </summary>
        public void Delete()
        {
            int i = buttons.IndexOf(CurrentButton);
            if (i >= 0)
            {
                buttons.Remove(CurrentButton);
                UpdateButtons();
                NotifyOfPropertyChange(() => CanDelete);
                if ((i + 1) > buttons.Count)
                {
                    SelectLastButton();
                }
                else
                {
                    CurrentButton = buttons[i];
                }
            }
        }

        /// <summary>
        /// Lets the user browse for a web-type media file and sets it as the dialog's media once
        /// chosen.
        /// </summary>
        public void AddMedia()
        {
            ResourcesDialogViewModel.MediaFilesBrowse(scenario, Zalrevel.ScenarioFileLib.Enumerations.MediaTypeEnum.Web, (h) =>
            {
                MediaFileName = h.FileName;
            });
        }

        /// <summary>
        /// Clears every selection flag, then sets it only on the current button, so at most one
        /// item is marked selected.
        /// </summary>
        void UpdateButtons()
        {
            buttons.Apply(ClearItemIsSelected);
            buttons.Apply(SetItemIsSelected);
            NotifyOfPropertyChange(() => Buttons);
        }

        void ClearItemIsSelected(IndexedStringItem item)
        {
            item.IsSelected = false;
        }

        void SetItemIsSelected(IndexedStringItem item)
        {
            item.IsSelected = CurrentButton == item;
        }

        /// <summary>
        /// Selects the final button, or null when the list is empty.
        /// </summary>
        public void SelectLastButton()
        {
            System.Collections.Generic.IEnumerator<IndexedStringItem> en;
            IndexedStringItem temp = null;
            en = this.Buttons.GetEnumerator();

            while (en.MoveNext())
            {
                temp = en.Current;
            }
            CurrentButton = temp;
        }
        public bool Canceled { get { return canceled; } }

        /// <summary>
        /// Closes only when the name passes CheckDialogName; button edits are written back and
        /// canceled cleared before closing so Closed reports success.
        /// </summary>
        public void Ok()
        {
            if (!CheckDialogName())
            {
                return;
            }
            Unwrap();
            canceled = false;
            TryCloseAsync();
        }

        public void Cancel()
        {
            TryCloseAsync();
        }

        public event ClosedEventHandler Closed;


        /// <summary>
        /// When closing, Closed is raised with the Canceled flag before the base deactivation runs;
        /// a deactivation that does not close raises nothing.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            if (close && Closed != null)
            {
                Closed(this, Canceled);
            }

            await base.OnDeactivateAsync(close, cancellationToken);
        }

        /// <summary>
        /// Added for binding. 
        /// 
        /// </summary>
        public MediaChoiceEnum MediaChoice
        {
            get { return mediaChoice; }
            set
            {
                if (mediaChoice == value)
                {
                    return;
                }
                MediaFileName = "";
                mediaChoice = value;

                NotifyOfPropertyChange(() => MediaChoice);
                updateIsOKEnabled();
                
            }
        }

        /// <summary>
        /// This represents the error information, if any caused by the last call to the
        /// indexer for this object.
        /// </summary>
        public String Error
        {
            get
            {
                return error;
            }
            set
            {
                error = value;
            }
        }

        /// <summary>
        /// Returns whether there are any validation errors.
        /// </summary>
        public Boolean HasErrors
        {
            get
            {
                return (propertiesWithErrors.Count > 0);
            }
        }

        /// <summary>
        /// Retrieves the error information for a specific property.
        /// </summary>
        /// <param name="propertyName">
        /// The name of the property for which to retrieve error information.
        /// </param>
        /// <returns>
        /// A string containing the error information for the specified property.
        /// </returns>
        public String this[string propertyName]
        {
            get
            {
                String propertyError = null;


                if (propertyName == Tools.PropertyName(() => MediaFileName))
                {
                    propertyError = ValidateMediaFileName();
                }
                else {
                    throw new Exception("Validation not implemented for this property: " + propertyName);
                }


                Boolean hasError = propertiesWithErrors.Contains(propertyName);
                if ((propertyError == null) && hasError)
                {
                    propertiesWithErrors.Remove(propertyName);
                }
                else if ((propertyError != null) && !hasError)
                {
                    propertiesWithErrors.Add(propertyName);
                }

                // Tell the dialog that validation has changed.                
                NotifyOfPropertyChange(() => HasErrors);

                return propertyError;
            }
        }

        /// <summary>
        /// Returns the paste-URL message for an empty name or when OK is disabled, and null
        /// otherwise; as a side effect it recomputes IsOkEnabled.
        /// </summary>
        private string ValidateMediaFileName()
        {
            if (String.IsNullOrWhiteSpace(MediaFileName))
            {
                return Resources.Application.EventAppearanceViewModel_PasteURL;
            }
            updateIsOKEnabled();
            if (!IsOkEnabled)
            {
                return Resources.Application.EventAppearanceViewModel_PasteURL;
            }

            return null;
        }

        public void OnEnterKey()
        {
            Ok();
        }

        public void OnEscapeKey()
        {
            Cancel();
        }

        /// <summary>
        /// With external media OK requires a string System.Uri accepts; embedded media always
        /// enables OK.
        /// </summary>
        private void updateIsOKEnabled()
        {
            if (MediaChoice == MediaChoiceEnum.Externalmedia)
            {
                try
                {
                    Uri uri = new Uri(MediaFileName);
                    IsOkEnabled = true;
                }
                catch (UriFormatException e)
                {
                    IsOkEnabled = false;
                }
            }
            else {
                IsOkEnabled = true;
            }
        }

        public bool IsOkEnabled
        {
            get { return isOkEnabled; }
            set
            {
                if (isOkEnabled == value)
                {
                    return;
                }
                isOkEnabled = value;
                NotifyOfPropertyChange(() => IsOkEnabled);
            }
        }
    }
}
