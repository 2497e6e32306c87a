/*
 * Lets the user pick a name from one category of scenario items (parameters, variables, timers,
 * events, trends, input dialogs, media, vocal sounds, handlers) or type free text, shows where it
 * is used, and renames it across the scenario. Each list property builds its contents lazily from
 * the shell's current scenario. Each Selection setter records the search key, the shown name and
 * the search type, decides which replace controls to offer, then calls Search. Replace rewrites
 * the scenario's serialized form according to the last search type, then reparses, patches, saves
 * and reloads it. It then searches again for the new name and clears that category's cached list
 * so it is rebuilt.
 */
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using LiquidTechnologies.Runtime;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;
using UnifiedTools;

namespace SimDesigner.ViewModels
{
    public class UsageViewModel : ViewModelBase
    {
        /// <summary>
        /// Taken from the shell at construction and again after each Replace reload; every list is
        /// built from it.
        /// </summary>
        DataModels.Scenario scenario;
        /// <summary>
        /// The key passed to the usage finder, which is an id for parameters and events;
        /// searchStringShown holds the readable name used in window titles, and for variables and
        /// dialogs the two are equal.
        /// </summary>
        private string searchString;
        private string searchStringShown;
        private string replaceString;
        /// <summary>
        /// Search type of the last selection; it chooses both the finder query and the rewrite
        /// branch in Replace.
        /// </summary>
        private UsageFinder.SearchTypeEnum searchingFor;
        private bool allowReplace;
        private bool allowReplaceSelection;
        private bool allowReplaceText;
        /// <summary>
        /// False only while a Replace is waiting for its timer tick.
        /// </summary>
        private bool isNotWorking = true;

        /// <summary>
        /// Caches behind the Items properties; a cache that is null or empty is rebuilt on the next
        /// read.
        /// </summary>
        private List<ParamInfo> paramItems;
        private List<string> udvItems;
        private List<string> timerItems;
        private ObservableCollection<DataModels.CategoryItem> currentScenarioEventItems;
        private List<string> trendItems;
        private List<string> inputDialogItems;
        private List<string> mediaItems;
        private List<string> vocalItems;
        private List<string> handlerItems;
        private string textSearchString = "";
        /// <summary>
        /// Replace targets offered in selection mode, rebuilt by SetAllowReplaceSelection.
        /// </summary>
        private List<string> replaceItems;

        public UsageViewModel()
        {
            scenario = Globals.Shell.GetScenario();
        }

        public bool IsNotWorking
        {
            get { return isNotWorking; }
            set
            {
                if (isNotWorking == value) return;
                isNotWorking = value;
                NotifyOfPropertyChange(() => IsNotWorking);
            }
        }

        /// <summary>
        /// Setting the shown name also copies it into ReplaceString, so the replace box starts out
        /// holding the current name; Search and Replace write the backing field directly to avoid
        /// that copy.
        /// </summary>
        public string SearchStringShown
        {
            get { return searchStringShown; }
            set
            {
                searchStringShown = value;
                ReplaceString = value;
                NotifyOfPropertyChange(() => SearchStringShown);
            }
        }

        /// <summary>
        /// A search runs only from the fourth character on, so "abc" is just stored while "abcd"
        /// searches; text searches never allow replace.
        /// </summary>
        public string TextSearchString
        {
            get { return textSearchString; }
            set
            {
                textSearchString = value;
                if (textSearchString.Length > 3)
                {
                    searchString = value;
                    SearchStringShown = value;
                    SetAllowReplaceText(false);
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_TEXT;
                    Search();
                }

                NotifyOfPropertyChange(() => TextSearchString);
            }

        }

        public string ReplaceString
        {
            get { return replaceString; }
            set
            {
                replaceString = value;
                NotifyOfPropertyChange(() => ReplaceString);
            }
        }

        public bool AllowReplace
        {
            get { return allowReplace; }
            set
            {
                allowReplace = value;
                NotifyOfPropertyChange(() => AllowReplace);
            }
        }

        public bool AllowReplaceSelection
        {
            get { return allowReplaceSelection; }
            set
            {
                allowReplaceSelection = value;
                NotifyOfPropertyChange(() => AllowReplaceSelection);
            }
        }

        public bool AllowReplaceText
        {
            get { return allowReplaceText; }
            set
            {
                allowReplaceText = value;
                NotifyOfPropertyChange(() => AllowReplaceText);
            }
        }

        /// <summary>
        /// Switches free-text replace on or off and always turns selection mode off.
        /// </summary>
        private void SetAllowReplaceText(bool allow)
        {
            AllowReplace = allow;
            AllowReplaceText = allow;
            AllowReplaceSelection = false;
        }

        /// <summary>
        /// Offers every entry of values except the selected one as a target; for example, selecting
        /// "b" from ["a","b","c"] gives ["a","c"] and preselects "a". With no other entry, replace
        /// is disabled. Free-text replace is off here, so these categories can only be renamed to
        /// an existing name.
        /// </summary>
        private void SetAllowReplaceSelection(string value, List<string> values)
        {
            replaceItems = new List<string>();
            foreach (var valueNew in values)
            {
                if (valueNew != value) replaceItems.Add(valueNew);
            }

            AllowReplace = replaceItems.Count > 0;
            AllowReplaceText = false;
            AllowReplaceSelection = replaceItems.Count > 0;

            NotifyOfPropertyChange(() => ReplaceItems);
            if (replaceItems.Count > 0)
            {
                ReplaceSelection = replaceItems[0];
            }
        }

        /// <summary>
        /// The getter returns null, as in every Selection property, so the same entry can be picked
        /// again. Parameters are searched by their enum string form and cannot be replaced.
        /// </summary>
        public ParamInfo ParamSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(value.Id);
                    SearchStringShown = value.DisplayName;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_PARAM;
                    SetAllowReplaceText(false);
                    Search();
                }
            }
        }

        /// <summary>
        /// Lists only parameters whose enum string occurs anywhere in the serialized scenario (a
        /// plain substring test), sorted by display name.
        /// </summary>
        public List<ParamInfo> ParamItems
        {
            get
            {
                if (paramItems == null || paramItems.Count == 0)
                {
                    paramItems = new List<ParamInfo>();

                    var xml = scenario.ScenarioFile.ToXml();
                    foreach (Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum value in Tools.GetNames<Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnum>())
                    {
                        if (xml.Contains(Zalrevel.ScenarioFileLib.Enumerations.AllResponsesEnumToString(value)))
                        {
                            paramItems.Add(new ParamInfo(value));
                        }
                    }

                    paramItems.Sort((x, y) => { return x.DisplayName.CompareTo(y.DisplayName); });
                }

                // Raised on each read because ShowParamItems depends on the cache this getter
                // fills.
                NotifyOfPropertyChange(() => ShowParamItems);

                return paramItems;
            }
        }

        /// <summary>
        /// Reads the cache only, so it stays false until ParamItems has been read.
        /// </summary>
        public bool ShowParamItems
        {
            get
            {
                return (paramItems != null && paramItems.Count > 0);
            }
        }

        public string UDVSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_UDV;
                    SetAllowReplaceText(true);
                    Search();
                }
            }
        }

        /// <summary>
        /// Includes the user-defined variables that are not timers; TimerItems uses the opposite
        /// test, so each variable lands in exactly one of the two lists.
        /// </summary>
        public List<string> UDVItems
        {
            get
            {
                if (udvItems == null || udvItems.Count == 0)
                {
                    udvItems = new List<string>();

                    if (scenario.UserDefinedVariables != null)
                    {
                        foreach (var uvd in scenario.UserDefinedVariables)
                        {
                            if (uvd.Type != VariableTypeEnum.TIMER_UP && uvd.Type != VariableTypeEnum.TIMER_DOWN)
                            {
                                udvItems.Add(uvd.Name.PrimitiveValue);
                            }
                        }
                    }
                }

                NotifyOfPropertyChange(() => ShowUdvItems);
                return udvItems;
            }
        }

        public bool ShowUdvItems
        {
            get
            {
                return (udvItems != null && udvItems.Count > 0);
            }
        }

        /// <summary>
        /// Timers are searched and renamed as variables, using the same search type as
        /// UDVSelection.
        /// </summary>
        public string TimerSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_UDV;
                    SetAllowReplaceText(true);
                    Search();
                }
            }
        }

        public List<string> TimerItems
        {
            get
            {
                if (timerItems == null || timerItems.Count == 0)
                {
                    timerItems = new List<string>();

                    if (scenario.UserDefinedVariables != null)
                    {
                        foreach (var uvd in scenario.UserDefinedVariables)
                        {
                            if (uvd.Type == VariableTypeEnum.TIMER_UP || uvd.Type == VariableTypeEnum.TIMER_DOWN)
                            {
                                timerItems.Add(uvd.Name.PrimitiveValue);
                            }
                        }
                    }
                }

                NotifyOfPropertyChange(() => ShowTimerItems);
                return timerItems;
            }
        }

        public bool ShowTimerItems
        {
            get
            {
                return (timerItems != null && timerItems.Count > 0);
            }
        }

        public DataModels.CategoryItem EventSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value.EventId;
                    SearchStringShown = value.Name;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_EVENT;
                    // Events whose id starts with the drug prefix can be searched but not renamed.
                    SetAllowReplaceText(!value.EventId.StartsWith("Zalrevel.Drug."));
                    Search();
                }
            }
        }

        /// <summary>
        /// Asks the event library to load this scenario's events, then appends them to the cached
        /// collection in sorted order.
        /// </summary>
        public ObservableCollection<DataModels.CategoryItem> EventItems
        {
            get
            {
                if (currentScenarioEventItems == null || currentScenarioEventItems.Count == 0)
                {
                    currentScenarioEventItems = new ObservableCollection<DataModels.CategoryItem>();
                }

                Globals.EventLibraryViewModel.LoadScenarioEvents(scenario);
                List<DataModels.CategoryItem> itemsSorted = new List<DataModels.CategoryItem>();
                foreach (var item in Globals.EventLibraryViewModel.ScenarioEventsAll)
                {
                    itemsSorted.Add(item);
                }

                itemsSorted.Sort();
                foreach (var item in itemsSorted)
                {
                    currentScenarioEventItems.Add(item);
                }

                NotifyOfPropertyChange(() => ShowEventItems);
                return currentScenarioEventItems;
            }
        }

        public bool ShowEventItems
        {
            get
            {
                return (currentScenarioEventItems != null && currentScenarioEventItems.Count > 0);
            }
        }

        public string TrendSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_TREND;
                    // Trends can only be renamed to another existing trend file name, through
                    // SetAllowReplaceSelection.
                    SetAllowReplaceSelection(value, trendItems);
                    Search();
                }
            }
        }

        /// <summary>
        /// Unlike the variable lists, this getter notifies the Show flag only when the cache is
        /// rebuilt.
        /// </summary>
        public List<string> TrendItems
        {
            get
            {
                if (trendItems == null || trendItems.Count == 0)
                {
                    trendItems = new List<string>();
                    foreach (var trend in scenario.Trends)
                    {
                        trendItems.Add(trend.FileName);
                    }

                    trendItems.Sort();

                    NotifyOfPropertyChange(() => ShowTrendItems);
                }

                return trendItems;

            }
        }

        public bool ShowTrendItems
        {
            get
            {
                return (trendItems != null && trendItems.Count > 0);
            }
        }

        public string InputDialogSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_INPUTDIALOG;
                    SetAllowReplaceText(true);
                    Search();
                }
            }
        }

        public List<string> InputDialogItems
        {
            get
            {
                if (inputDialogItems == null || inputDialogItems.Count == 0)
                {
                    inputDialogItems = new List<string>();
                    foreach (InputDialogType item in scenario.InputDialogs)
                    {
                        inputDialogItems.Add(item.DialogName);
                    }

                    inputDialogItems.Sort();

                    NotifyOfPropertyChange(() => ShowInputDialogItems);
                }

                return inputDialogItems;
            }
        }

        public bool ShowInputDialogItems
        {
            get
            {
                return (inputDialogItems != null && inputDialogItems.Count > 0);
            }
        }

        public string MediaSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_MEDIA;
                    SetAllowReplaceSelection(value, mediaItems);
                    Search();
                }
            }
        }

        public List<string> MediaItems
        {
            get
            {
                if (mediaItems == null || mediaItems.Count == 0)
                {
                    mediaItems = new List<string>();
                    foreach (MediaResponseType item in scenario.MediaFiles)
                    {
                        mediaItems.Add(item.FileName);
                    }

                    mediaItems.Sort();

                    NotifyOfPropertyChange(() => ShowMediaItems);
                }

                return mediaItems;
            }
        }

        public bool ShowMediaItems
        {
            get
            {
                return (mediaItems != null && mediaItems.Count > 0);
            }
        }

        public string VocalSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_VOCAL;
                    SetAllowReplaceSelection(value, vocalItems);
                    Search();
                }
            }
        }

        public List<string> VocalItems
        {
            get
            {
                if (vocalItems == null || vocalItems.Count == 0)
                {
                    vocalItems = new List<string>();
                    foreach (var item in scenario.VocalSoundNames)
                    {
                        vocalItems.Add(item);
                    }

                    vocalItems.Sort();
                    NotifyOfPropertyChange(() => ShowVocalItems);
                }

                return vocalItems;
            }
        }

        public bool ShowVocalItems
        {
            get
            {
                return (vocalItems != null && vocalItems.Count > 0);
            }
        }

        public string HandlerSelection
        {
            get { return null; }
            set
            {
                if (value != null)
                {
                    searchString = value;
                    SearchStringShown = value;
                    searchingFor = UsageFinder.SearchTypeEnum.SEARCH_HANDLER;
                    SetAllowReplaceSelection(value, handlerItems);
                    Search();
                }
            }
        }

        public List<string> HandlerItems
        {
            get
            {
                if (handlerItems == null || handlerItems.Count == 0)
                {
                    handlerItems = new List<string>();
                    foreach (HandlerType item in scenario.Handlers)
                    {
                        handlerItems.Add(item.Name);
                    }

                    handlerItems.Sort();

                    NotifyOfPropertyChange(() => ShowHandlerItems);
                }

                return handlerItems;
            }
        }

        public bool ShowHandlerItems
        {
            get
            {
                return (handlerItems != null && handlerItems.Count > 0);
            }
        }

        /// <summary>
        /// Shares the replaceString field with ReplaceString; null picks are ignored, so clearing
        /// the combo box keeps the last target.
        /// </summary>
        public string ReplaceSelection
        {
            get { return replaceString; }
            set
            {
                if (value != null)
                {
                    replaceString = value;
                    NotifyOfPropertyChange(() => ReplaceSelection);
                }
            }
        }

        public List<string> ReplaceItems
        {
            get
            {
                return replaceItems;
            }
        }

        /// <summary>
        /// Passes the scenario's change check through and discards its out value.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return scenario.HasChanges(out _);
            }
        }

        public void Close()
        {
            TryCloseAsync();
        }

        /// <summary>
        /// Does nothing when the key is empty; otherwise each call opens a new non-modal 700 by 500
        /// text window. When there is no usage, replace is switched off, so an unused name cannot
        /// be renamed.
        /// </summary>
        public void Search()
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return;
            }

            List<string> msgs = new List<string>();

            UsageFinder usage = new UsageFinder(scenario);
            usage.Find(searchString, searchingFor);
            if (usage.Evaluation.HasMessages)
            {
                // Each message block starts with a newline, which is trimmed from the front of the
                // joined text below.
                msgs.Add(string.Format("\n{0}", usage.Evaluation.GetMessages()));
            }
            else
            {
                SetAllowReplaceText(false);
                msgs.Add(Resources.Application.UsageViewModel_No_usage + "\n");
            }

            TextViewModel vm = new TextViewModel() { Text = string.Concat(msgs.ToArray()).TrimStart(new char[] { '\n' }), DisplayName = Resources.Application.UsageViewModel_UsageHeaderPrefix + " " + SearchStringShown };
            Globals.WindowManager.ShowNonModalWindow(vm, 700, 500, false);
        }

        /// <summary>
        /// Both keys must be non-empty. The rename works on quoted names in text, so a variable and
        /// an input dialog that share a name cannot be told apart; those cases are refused before
        /// anything changes.
        /// </summary>
        public void Replace()
        {
            if (string.IsNullOrEmpty(searchString) || string.IsNullOrEmpty(replaceString))
            {
                return;
            }

            if (searchingFor == UsageFinder.SearchTypeEnum.SEARCH_UDV && inputDialogItems.Contains(searchString))
            {
                MessageBox.Show(Resources.Application.UsageViewModel_UDVSameNameInputDialog, Resources.Application.WindowTitle_NameConfusion, System.Windows.MessageBoxButton.OK);
                return;
            }
            else if (searchingFor == UsageFinder.SearchTypeEnum.SEARCH_INPUTDIALOG)
            {
                if (udvItems.Contains(searchString) || timerItems.Contains(searchString))
                {
                    MessageBox.Show(Resources.Application.UsageViewModel_InputDialogSameNameUDV, Resources.Application.WindowTitle_NameConfusion, System.Windows.MessageBoxButton.OK);
                    return;
                }
            }

            // Sets the busy state and defers the work by one 50 ms timer tick, which first returns
            // control to the dispatcher so bindings on IsNotWorking can update. The tick stops the
            // timer so the work runs once, and it resets the flag before the synchronous rewrite
            // starts.
            IsNotWorking = false;
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromMilliseconds(50);
            timer.Tick += (object sender, EventArgs args) =>
            {
                timer.Stop();
                IsNotWorking = true;

                // Renaming works on the whole serialized scenario as text, which is then parsed
                // again; an event id is replaced only where no id character follows it, every
                // other replace below is a plain substring replace.
                String xml = scenario.ScenarioFile.ToXml();
                string from = searchString;
                string to = replaceString;
                switch (searchingFor)
                {
                    // If the new name matches a standard library event, the new id takes the
                    // standard prefix; otherwise it takes the custom prefix. For example,
                    // replaceString "Fever" gives "Zalrevel.Event.Fever" when that event exists,
                    // else "Custom.Event.Fever".
                    case UsageFinder.SearchTypeEnum.SEARCH_EVENT:
                        {
                            AnyViewItemType item = DataModelHelpers.Library_FindEvent(Globals.EventLibrary.StandardEvents, "Zalrevel.Event." + replaceString, DataModelHelpers.FindArg.All);
                            if (item != null)
                            {
                                AnyViewItemType itemOld = DataModelHelpers.Library_FindEvent(Globals.EventLibrary.StandardEvents, from, DataModelHelpers.FindArg.All);
                                if (itemOld == null)
                                {
                                    itemOld = DataModelHelpers.Library_FindEvent(Globals.EventLibrary.CustomEvents, from, DataModelHelpers.FindArg.All);
                                }

                                // A standard target without an event part, or an old library event
                                // without one, is refused, and the tick ends with nothing changed.
                                if (item.event_ == null || (itemOld != null && itemOld.event_ == null))
                                {
                                    MessageBox.Show(Resources.Application.UsageViewModel_NotCompatible, Resources.Application.WindowTitle_Incompatible, System.Windows.MessageBoxButton.OK);
                                    return;
                                }

                                to = "Zalrevel.Event." + replaceString;
                            }
                            else
                            {
                                to = "Custom.Event." + replaceString;
                            }

                            // The old id is escaped for the pattern, and any '$' in the new id is
                            // doubled so it is not read as a group reference. When renaming
                            // "Custom.Event.A", text such as "Custom.Event.A2" or
                            // "Custom.Event.A.B" is left alone. Assessment data is rewritten
                            // separately with the same lookahead.
                            xml = Regex.Replace(xml, Regex.Escape(from) + @"(?![\w.\-])", to.Replace("$", "$$"));
                            scenario.ReplaceStringInAssessment(from, to, @"(?![\w.\-])");
                        }

                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_UDV:

                        // Variables are renamed in three forms: quoted values, element text
                        // between tags and names in braces; each form is also applied to the
                        // assessment data.
                        from = "\"" + from + "\"";
                        to = "\"" + to + "\"";
                        xml = xml.Replace(from, to);
                        scenario.ReplaceStringInAssessment(from, to);

                        // Element text is rewritten only when the new name is not already a
                        // variable; otherwise from and to still hold the quoted forms, and the
                        // quoted replace runs a second time.
                        if (!udvItems.Contains(replaceString))
                        {
                            // Val
                            from = ">" + searchString + "<";
                            to = ">" + replaceString + "<";
                        }

                        xml = xml.Replace(from, to);
                        scenario.ReplaceStringInAssessment(from, to);

                        // bracers
                        from = "{" + searchString + "}";
                        to = "{" + replaceString + "}";
                        xml = xml.Replace(from, to);
                        scenario.ReplaceStringInAssessment(from, to);

                        // Monitor definitions are updated through the scenario object, not through
                        // the text.
                        scenario.RenameUdvUsedInMonitorDefinitons(searchString, replaceString);

                        to = replaceString; // for search after replace
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_INPUTDIALOG:

                        // If the target dialog already exists, only Id attributes are pointed at
                        // it. A new name also rewrites every quoted occurrence and the Input_ and
                        // InputText_ element texts.
                        if (inputDialogItems.Contains(replaceString)) // update only 
                        {
                            xml = xml.Replace("Id=\"" + from + "\"", "Id=\"" + to + "\"");
                        }
                        else // create
                        {
                            xml = xml.Replace("\"" + from + "\"", "\"" + to + "\"");
                            xml = xml.Replace(">Input_" + from + "<", ">Input_" + to + "<");
                            xml = xml.Replace(">InputText_" + from + "<", ">InputText_" + to + "<");
                        }

                        // In both cases the derived Input_ and InputText_ names are renamed in
                        // their quoted and braced forms, e.g. renaming dialog "Age" to "Years"
                        // turns {Input_Age} into {Input_Years}.
                        xml = xml.Replace("\"Input_" + from + "\"", "\"Input_" + to + "\"");
                        xml = xml.Replace("{Input_" + from + "}", "{Input_" + to + "}");

                        xml = xml.Replace("\"InputText_" + from + "\"", "\"InputText_" + to + "\"");
                        xml = xml.Replace("{InputText_" + from + "}", "{InputText_" + to + "}");

                        break;

                    default:
                        // Every other search type, such as trends, media, vocal sounds and
                        // handlers, is renamed wherever the name appears as a quoted value.
                        xml = xml.Replace("\"" + from + "\"", "\"" + to + "\"");
                        break;
                }

                // The rewritten text is parsed into a fresh scenario file, which is then patched
                // into the live scenario.
                ScenarioFile scenarioReplace = new ScenarioFile();
                scenarioReplace.FromXml(xml);

                // A vocal sound logic value of NOT_USED is marked as not set after parsing.
                if (scenarioReplace.IsValidUseVocalSoundLogic && scenarioReplace.UseVocalSoundLogic == UsageEnum.NOT_USED)
                {
                    scenarioReplace.IsValidUseVocalSoundLogic = false;
                }

                scenario.PatchScenarioFile(scenarioReplace);

                // The scenario is saved and then reloaded from its path with the scenario or theme
                // suffix. The shell's new instance replaces the field, so later lists and searches
                // see the renamed data.
                Globals.Shell.Save();

                DataModels.LoadScenario.Load(new FileInfo(scenario.ScenarioFilePath + Path.DirectorySeparatorChar + scenario.ScenarioName + FileLocationFilter.GetDefaultSuffix(Globals.Shell.IsTheme ? FileLocationEnum.Theme : FileLocationEnum.Scenario, true)));
                scenario = Globals.Shell.GetScenario();

                // Searches for the new name to show its usage, then restores the previous keys, so
                // a following Replace still starts from the old name. The fields are set directly
                // so ReplaceString keeps its value.
                string searchStringOld = searchString;
                string searchStringShownOld = searchStringShown;
                searchString = to;
                searchStringShown = replaceString;
                Search();
                searchString = searchStringOld;
                searchStringShown = searchStringShownOld;

                // Drops the renamed category's cached list and notifies it, so the next read
                // rebuilds it from the reloaded scenario; parameters have no cache to clear.
                switch (searchingFor)
                {
                    case UsageFinder.SearchTypeEnum.SEARCH_EVENT:
                        currentScenarioEventItems = null;
                        NotifyOfPropertyChange(() => EventItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_UDV:
                        udvItems = null;
                        NotifyOfPropertyChange(() => UDVItems);
                        timerItems = null;
                        NotifyOfPropertyChange(() => TimerItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_INPUTDIALOG:
                        inputDialogItems = null;
                        NotifyOfPropertyChange(() => InputDialogItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_TREND:
                        trendItems = null;
                        NotifyOfPropertyChange(() => TrendItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_HANDLER:
                        handlerItems = null;
                        NotifyOfPropertyChange(() => HandlerItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_VOCAL:
                        vocalItems = null;
                        NotifyOfPropertyChange(() => VocalItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_MEDIA:
                        mediaItems = null;
                        NotifyOfPropertyChange(() => MediaItems);
                        break;

                    case UsageFinder.SearchTypeEnum.SEARCH_PARAM:
                        break;
                }
            };

            timer.Start();
        }
    }
}
