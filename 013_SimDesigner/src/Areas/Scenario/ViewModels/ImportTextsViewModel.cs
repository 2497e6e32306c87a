/*
 * Round-trips a scenario's translatable texts through CSV or XML files. Export walks the open
 * scenario (brief, outline, equipment, objectives, then per phase its categories, events, states,
 * conditions and responses, then assessment texts) and emits one DataRow per text, whose ID is a
 * slash path that starts with a DataRowType name and encodes where the text lives. Import reads
 * such rows back, builds this dialog view model and runs PerformImport once as a dry run that
 * fills each row's ImportStatus and ImportCheck. The OK command then runs it again with
 * allowChange true to write the ticked rows' new texts. Both passes find a row's target by
 * re-parsing its ID, so the ID layouts written by the Export methods and parsed by PerformImport,
 * FindEvents and FindResponse must stay in step.
 */
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using SimDesigner.Resources;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Serialization;
using UnifiedTools;
using System.Windows.Input;

namespace SimDesigner.Areas.Scenario.ViewModels
{
    using Scenario = SimDesigner.DataModels.Scenario;
    using Application = SimDesigner.Resources.Application;

    /// <summary>
    /// Dialog view model for one import. Each PerformImport pass works on whatever scenario
    /// Globals.Shell.GetScenario() returns at that moment, not on a copy taken at construction.
    /// </summary>
    public class ImportTextsViewModel : DialogViewModelBase
    {
        /// <summary>
        /// Headers of the CSV layout. ExportCSV writes the scenario and language headers above a
        /// one-row block of values, then the four column headers from GetCSVHeader. ImportCSV finds
        /// each column by matching these strings case-insensitively, so column order in the file
        /// does not matter.
        /// </summary>
        private const string idHeader = "### ID ###";
        private const string idContext = "### CONTEXT ###";
        private const string orgHeader = "### ORIGINAL ###";
        private const string newHeader = "### NEW ###";
        private const string scenarioHeader = "### SCENARIO ###";
        private const string langHeader = "### LANGUAGE ###";

        #region Enums

        /// <summary>
        /// Each member's name is the first segment of a row ID, such as "Phase/2" or
        /// "Category/Phase/2/0". The DataRow constructor that takes a bare ID parses that segment
        /// back case-insensitively, so renaming a member breaks files exported under the old name.
        /// </summary>
        public enum DataRowType
        {
            Phase,
            Category,
            SubCategory,
            Custom,
            Event,
            Alias,
            Outline,
            Brief,
            Objectives,
            Equipment,
            Log,
            Message,
            State,
            StateInfo,
            AD,
            Condition,
            ConditionComment,
            Value,
            EnumValue
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves Rows null until it is assigned; PerformImport and the OK command both enumerate
        /// Rows.
        /// </summary>
        public ImportTextsViewModel()
        {

        }

        /// <summary>
        /// Stores the file's scenario name, language and rows, then runs PerformImport(false) at
        /// once. That check-only pass sets each row's ImportStatus and ImportCheck and fills
        /// Warnings before the dialog is shown, without writing any new text into the scenario.
        /// </summary>
        public ImportTextsViewModel(string aName, string aLang, List<DataRow> aRows)
        {
            this.ScenarioName = aName;
            this.ScenarioLanguage = aLang;
            this.Rows = aRows;
            PerformImport(false);
        }
        #endregion

        #region properties

        /// <summary>
        /// Scenario name read from the imported file; PerformImport adds a warning when it differs
        /// from the open scenario's name.
        /// </summary>
        private string _scenarioName;
        public string ScenarioName
        {
            get { return _scenarioName; }
            set
            {
                _scenarioName = value;
                NotifyOfPropertyChange(() => ScenarioName);
            }
        }
        /// <summary>
        /// Language read from the imported file, compared with the open scenario's default
        /// language.
        /// </summary>
        private string _scenarioLanguage;
        public string ScenarioLanguage
        {
            get { return _scenarioLanguage; }
            set
            {
                _scenarioLanguage = value;
                NotifyOfPropertyChange(() => ScenarioLanguage);
            }
        }

        /// <summary>
        /// File-level mismatch messages (name and language), cleared and refilled at the start of
        /// every PerformImport pass.
        /// </summary>
        private ObservableCollectionEx<string> _warnings = new List<string>();
        public ObservableCollectionEx<string>  Warnings
        {
            get { return _warnings; }
            set
            {
                _warnings = value;
                NotifyOfPropertyChange(() => Warnings);
            }
        }

        /// <summary>
        /// Rows shown in the dialog. PerformImport updates their ImportStatus and ImportCheck in
        /// place, and the user's ticks then decide which rows the writing pass visits.
        /// </summary>
        private List<DataRow> _rows;
        public List<DataRow> Rows
        {
            get { return _rows; }
            set
            {
                _rows = value;
                NotifyOfPropertyChange(() => Rows);
            }
        }
        #endregion

        /// <summary>
        /// Builds a new command on every get. The handler looks for ticked Value or EnumValue rows,
        /// because importing those also rewrites matching condition values and can move a built-in
        /// enum event to a custom id. If any exist the user must confirm, and Cancel returns before
        /// anything is written. Otherwise it runs the writing pass, reports completion and closes
        /// the dialog.
        /// </summary>
        public ICommand OkClickCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    // Set when at least one ticked row changes a preselected string value or an
                    // enum entry.
                    bool newValue = false;
                    foreach (DataRow r in _rows)
                    {
                        if (r.ImportCheck)
                        {
                            if (r.RowType == DataRowType.Value || r.RowType == DataRowType.EnumValue)
                            {
                                newValue = true;
                            }
                        }
                    }
                    if (newValue)
                    {
                        if (System.Windows.MessageBox.Show(Application.TextImport_Warning_ValueChanged, Application.TextImport_Warning_ValueChanged_Title, System.Windows.MessageBoxButton.OKCancel) == System.Windows.MessageBoxResult.Cancel)
                        {
                            return;
                        }
                    }
                    // Only rows still ticked are visited now; rows the dry run unticked stay
                    // skipped unless the user ticked them again.
                    PerformImport(true);
                    System.Windows.MessageBox.Show(Application.TextImport_Done);
                    this.TryCloseAsync();
                }, null);
            }
        }

        /// <summary>
        /// Resolves every row against the open scenario. With allowChange false it only compares
        /// each row's Original with the scenario's current text, and unticks rows whose target is
        /// missing or whose text has changed since export, with the reason in ImportStatus. With
        /// allowChange true it also writes row.New into the target, and only ticked rows are
        /// visited. Each row runs in its own try block, so a malformed ID affects only that row.
        /// </summary>
        protected void PerformImport(bool allowChange = false)
        {
            this.Warnings.Clear();
            Scenario scenario = Globals.Shell.GetScenario();
            // These checks only add warnings; rows are still processed when the name or language
            // differ.
            if (this.ScenarioName != scenario.ScenarioName)
            {
                this.Warnings.Add(String.Format(Application.ImportWarning_ScenarioNameDiffers, scenario.ScenarioName, this.ScenarioName));
            }
            if (scenario.ScenarioInfo.DefaultLanguage != this.ScenarioLanguage)
            {
                this.Warnings.Add(String.Format(Application.ImportWarning_ScenarioLanguageDiffers, scenario.ScenarioInfo.DefaultLanguage, this.ScenarioLanguage));
            }
            foreach (DataRow row in this.Rows)
            {
                try
                {
                    // The dry run (allowChange false) visits every row; the writing pass visits
                    // only rows the user left ticked.
                    if (row.ImportCheck || !allowChange)
                    {
                        // A row with no new text is unticked, but the switch below still runs for
                        // it.
                        if (String.IsNullOrEmpty(row.New))
                        {
                            row.ImportCheck = false;
                        }
                        switch (row.RowType)
                        {
                            // Assessment rows are not compared with the current text. In the
                            // writing pass the single ID and new-text pair goes to the scenario's
                            // SetAssessmentTexts.
                            case DataRowType.AD:
                                if (allowChange)
                                {
                                    scenario.SetAssessmentTexts(new List<KeyValuePair<string, string>>() { new KeyValuePair<string, string>(row.ID, row.New) });
                                }
                                break;
                            case DataRowType.Custom:
                            case DataRowType.Event:
                            case DataRowType.Alias:
                                // Strips the "<Type>/" prefix. For example
                                // "Alias/Phase/2/Zalrevel.Event.X" becomes
                                // "Phase/2/Zalrevel.Event.X", which is the path FindEvents
                                // expects.
                                List<AnyViewItemType> events = FindEvents(scenario, row.ID.Substring(row.RowType.ToString().Length + 1));
                                // No matching event was found in the phase's categories, so the
                                // row cannot be applied.
                                if (events.Count == 0)
                                {
                                    row.ImportStatus = Application.ImportWarning_EventNotFound;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    // FindEvents returns every occurrence of the event in the
                                    // phase, so an event listed in several sub-categories gets the
                                    // same alias on each. The original-text comparison only runs
                                    // when the event already has a non-empty alias.
                                    foreach (AnyViewItemType e in events)
                                    {
                                        if (!String.IsNullOrEmpty(e.Alias()) && e.Alias().Trim() != row.Original.Trim())
                                        {
                                            row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, e.Alias());
                                            row.ImportCheck = false;
                                        }
                                        if (allowChange)
                                        {
                                            // Runs for each occurrence after the comparison. A
                                            // mismatch above only unticks the row; it does not
                                            // skip this write within the same pass.
                                            e.SetAlias(row.New);
                                        }
                                    }
                                }
                                break;
                            case DataRowType.Value:
                            case DataRowType.EnumValue:
                                // EnumValue IDs end in "/<index>", for example
                                // "EnumValue/Phase/1/Zalrevel.Event.X/2". The index is split off
                                // into eindex and the rest is the event path.
                                string eid = row.ID.Substring(row.RowType.ToString().Length + 1);
                                // Stays empty for Value rows; only EnumValue rows carry an index.
                                string eindex = "";
                                // Cleared so the code after the switch can tell whether this pass
                                // has already set a status.
                                row.ImportStatus = "";
                                if (row.RowType == DataRowType.EnumValue)
                                {
                                    eindex = eid.Substring(eid.LastIndexOf("/") + 1);
                                    eid = eid.Substring(0, eid.LastIndexOf("/"));
                                }
                                List<AnyViewItemType> eevents = FindEvents(scenario, eid);
                                // When nothing matched, oldid stays the path itself. eevents is
                                // then searched once more under the derived id before the row is
                                // reported as not found.
                                string oldid = eid;
                                if (eevents.Count > 0)
                                {
                                    // The first match's id stands for all matches.
                                    oldid = eevents[0].EventId();
                                }
                                // A value change on a built-in event moves it to a custom id,
                                // built from IdPrefix.CustomEvent, then "Custom_", then the old id
                                // with its prefix removed by IdPrefix.RemovePrefix. An id that
                                // IdPrefix.IsCustomEvent already accepts is kept unchanged.
                                string oldalias = IdPrefix.RemovePrefix(oldid);
                                string newid = oldid;
                                if (!IdPrefix.IsCustomEvent(oldid))
                                {
                                    newid = IdPrefix.CustomEvent + "Custom_" + oldalias;
                                }
                                // The same path with the event id swapped, so an event that an
                                // earlier import already moved to the custom id is also found.
                                string neweid = eid.Replace(oldid, newid);
                                if (newid != oldid)
                                {
                                    // Matches under the old id and under the derived id are
                                    // merged, and all of them are updated.
                                    eevents.AddRange(FindEvents(scenario, neweid));
                                }
                                if (eevents.Count == 0)
                                {
                                    row.ImportStatus = Application.ImportWarning_EventNotFound;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    foreach (AnyViewItemType e in eevents)
                                    {
                                        // Value rows belong to string events. The preselected
                                        // value is replaced, and every leaf EventValueCondition
                                        // testing this event id with the old string gets the new
                                        // one. The event id itself does not change.
                                        if (row.RowType == DataRowType.Value)
                                        {
                                            if (allowChange)
                                            {
                                                string oldvalue = e.StringEvent.PreselectedValue;
                                                e.StringEvent.PreselectedValue = row.New;
                                                ReplaceConditionValue(e.EventId(), oldvalue, row.New);
                                            }
                                        }
                                        else
                                        {
                                            // The index parsed from the ID's last segment selects
                                            // the enum entry. A non-numeric index throws
                                            // FormatException, which the outer catch turns into
                                            // the unknown-error status.
                                            int index = int.Parse(eindex);
                                            if (!String.IsNullOrEmpty(e.EnumEvent.EnumValueCol[index].PrimitiveValue) && e.EnumEvent.EnumValueCol[index].PrimitiveValue.Trim() != row.Original.Trim())
                                            {
                                                row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, e.EnumEvent.EnumValueCol[index].PrimitiveValue);
                                                row.ImportCheck = false;
                                            }
                                            // Writing an enum entry also moves a built-in event to
                                            // its custom id and keeps the prefix-free old id as
                                            // its alias. Matching conditions are pointed at the
                                            // new id so they keep testing the same event.
                                            if (allowChange)
                                            {
                                                string oldvalue = e.EnumEvent.EnumValueCol[index].PrimitiveValue;
                                                e.EnumEvent.EnumValueCol[index].PrimitiveValue = row.New;
                                                if (newid != oldid)
                                                {
                                                    e.EnumEvent.Id = newid;
                                                    e.EnumEvent.Alias = oldalias;
                                                }
                                                ReplaceConditionEnumValue(oldid, newid, oldvalue, row.New);
                                            }
                                        }
                                    }
                                }
                                // Every Value or EnumValue row with new text leaves this block
                                // unticked, with the value-import note added on its own line.
                                // After the dry run the user must tick such rows deliberately, and
                                // the OK command then asks for confirmation.
                                if (!String.IsNullOrEmpty(row.New))
                                {
                                    if (row.ImportStatus != "")
                                    {
                                        row.ImportStatus += Environment.NewLine;
                                    }
                                    row.ImportStatus += String.Format(Application.ImportWarning_ValueImport);
                                    row.ImportCheck = false;
                                }
                                break;
                            case DataRowType.Equipment:
                                // Equipment IDs are "Equipment/<index>" with a zero-based index;
                                // for example "Equipment/2" selects the third entry.
                                int eqindex = int.Parse(row.ID.Substring(row.RowType.ToString().Length + 1));

                                // A missing list, or an index at or past the count, marks the row
                                // instead of letting the loop below finish without a match.
                                if (scenario.ScenarioInfo.EquipmentCheckList == null || scenario.ScenarioInfo.EquipmentCheckList.EquipmentNeededCol.Count <= eqindex)
                                {
                                    row.ImportStatus = Application.ImportWarning_UnableToFindIndex;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    int i = 0;
                                    // The collection is walked with a counter rather than indexed,
                                    // and the loop breaks once the target entry is handled.
                                    foreach (TranslatableStringType t in scenario.ScenarioInfo.EquipmentCheckList.EquipmentNeededCol)
                                    {
                                        if (i == eqindex)
                                        {
                                            if (t.PrimitiveValue.Trim() != row.Original.Trim())
                                            {
                                                row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, t.PrimitiveValue);
                                                row.ImportCheck = false;
                                            }
                                            if (allowChange)
                                            {
                                                t.PrimitiveValue = row.New;
                                            }
                                            break;
                                        }
                                        i++;
                                    }
                                }
                                break;
                            case DataRowType.Outline:
                                // Outline and Brief each have a single target, so the number in
                                // their ID is not read. Unlike most other cases, this comparison
                                // also runs when the current text is empty.
                                if (scenario.ScenarioInfo.ShortDescription.PrimitiveValue.Trim() != row.Original.Trim())
                                {
                                    row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, scenario.ScenarioInfo.ShortDescription.PrimitiveValue);
                                    row.ImportCheck = false;
                                }
                                if (allowChange)
                                {
                                    scenario.ScenarioInfo.ShortDescription.PrimitiveValue = row.New;
                                }
                                break;
                            case DataRowType.Brief:
                                if (scenario.ScenarioPatient.LearnerBrief.PrimitiveValue.Trim() != row.Original.Trim())
                                {
                                    row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, scenario.ScenarioPatient.LearnerBrief.PrimitiveValue);
                                    row.ImportCheck = false;
                                }
                                if (allowChange)
                                {
                                    scenario.ScenarioPatient.LearnerBrief.PrimitiveValue = row.New;
                                }
                                break;
                            case DataRowType.Objectives:
                                // Objectives use a zero-based index, the same as Equipment.
                                int objindex = int.Parse(row.ID.Substring(row.RowType.ToString().Length + 1));

                                if (scenario.ScenarioInfo.LearningObjectives == null || scenario.ScenarioInfo.LearningObjectives.LearningObjectiveCol.Count <= objindex)
                                {
                                    row.ImportStatus = Application.ImportWarning_UnableToFindIndex;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    int i = 0;
                                    foreach (TranslatableStringType t in scenario.ScenarioInfo.LearningObjectives.LearningObjectiveCol)
                                    {
                                        if (i == objindex)
                                        {
                                            if (t.PrimitiveValue.Trim() != row.Original.Trim())
                                            {
                                                row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, t.PrimitiveValue);
                                                row.ImportCheck = false;
                                            }
                                            if (allowChange)
                                            {
                                                t.PrimitiveValue = row.New;
                                            }
                                            break;
                                        }
                                        i++;
                                    }
                                }
                                break;
                            case DataRowType.Phase:
                                // Phase IDs are one-based, as Export writes them: "Phase/1"
                                // targets the first event view, so 1 is subtracted here.
                                int pindex = int.Parse(row.ID.Substring(row.RowType.ToString().Length + 1)) - 1;

                                if (scenario.ScenarioFile.EventViews == null || scenario.ScenarioFile.EventViews.EventViewCol.Count <= pindex)
                                {
                                    row.ImportStatus = Application.ImportWarning_UnableToFindIndex;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    int i = 0;
                                    foreach (EventViewType e in scenario.ScenarioFile.EventViews.EventViewCol)
                                    {
                                        // Views before the target index are skipped by counting,
                                        // so the i == pindex test below always holds when it is
                                        // reached.
                                        if (i != pindex)
                                        {
                                            i++;
                                            continue;
                                        }
                                        if (i == pindex)
                                        {
                                            if (e.DisplayName.PrimitiveValue.Trim() != row.Original.Trim())
                                            {
                                                row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, e.DisplayName.PrimitiveValue);
                                                row.ImportCheck = false;
                                            }
                                            if (allowChange)
                                            {
                                                e.DisplayName.PrimitiveValue = row.New;
                                            }
                                            break;
                                        }
                                        i++;
                                    }
                                }
                                break;
                            case DataRowType.Log:
                            case DataRowType.Message:
                                // Log and Message rows drop their type prefix and are handled the
                                // same way. FindResponse resolves the rest of the path to the
                                // comment or instructor-feedback responses it names.
                                List<object> responses = FindResponse(scenario, row.ID.Substring(row.RowType.ToString().Length + 1));
                                if (responses.Count == 0)
                                {
                                    row.ImportStatus = Application.ImportWarning_ResponseNotFound;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    // FindResponse returns only these two response types here, so
                                    // each object takes exactly one of the two branches.
                                    foreach (object o in responses)
                                    {
                                        if (o is CommentResponseType)
                                        {
                                            CommentResponseType comment = o as CommentResponseType;
                                            if (!String.IsNullOrEmpty(comment.Comment.PrimitiveValue) && comment.Comment.PrimitiveValue.Trim() != row.Original.Trim())
                                            {
                                                row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, comment.Comment.PrimitiveValue);
                                                row.ImportCheck = false;
                                            }
                                            if (allowChange)
                                            {
                                                comment.Comment.PrimitiveValue = row.New;
                                            }
                                        }
                                        if (o is InstructorFeedbackResponseType)
                                        {
                                            InstructorFeedbackResponseType comment = o as InstructorFeedbackResponseType;
                                            if (!String.IsNullOrEmpty(comment.Feedback.PrimitiveValue) && comment.Feedback.PrimitiveValue.Trim() != row.Original.Trim())
                                            {
                                                row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, comment.Feedback.PrimitiveValue);
                                                row.ImportCheck = false;
                                            }
                                            if (allowChange)
                                            {
                                                comment.Feedback.PrimitiveValue = row.New;
                                            }
                                        }
                                    }
                                }
                                break;
                            case DataRowType.SubCategory:
                                {
                                    // Trace for "SubCategory/Phase/2/0/3": s is "2/0/3", aindex is
                                    // 1 (phase 2, one-based), bindex is 0 (the first category) and
                                    // cindex is 3 (the fourth sub-category).
                                    string s = row.ID.Substring("SubCategory/Phase/".Length);
                                    int index = s.IndexOf("/");
                                    int aindex = int.Parse(s.Substring(0, index)) - 1;
                                    string s2 = s.Substring(index + 1);
                                    index = s2.IndexOf("/");
                                    int bindex = int.Parse(s2.Substring(0, index));
                                    int cindex = int.Parse(s2.Substring(index + 1));
                                    // found is set whenever the three indices reach an item, even
                                    // one with an empty text. Only a complete miss reports the
                                    // phase as not found.
                                    bool found = false;
                                    int i = 0;
                                    foreach (EventViewType evt in scenario.ScenarioFile.EventViews.EventViewCol)
                                    {
                                        if (i == aindex && evt.Categories != null && evt.Categories.CategoryCol != null)
                                        {
                                            int j = 0;
                                            foreach (CategoryType cat in evt.Categories.CategoryCol)
                                            {
                                                if (j == bindex)
                                                {
                                                    int k = 0;
                                                    foreach (ViewItemsType item in cat.ViewItemsCol)
                                                    {
                                                        if (k == cindex)
                                                        {
                                                            found = true;
                                                            if (!String.IsNullOrEmpty(item.DisplayName.PrimitiveValue))
                                                            {
                                                                if (item.DisplayName.PrimitiveValue.Trim() != row?.Original?.Trim())
                                                                {
                                                                    row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, item.DisplayName.PrimitiveValue);
                                                                    row.ImportCheck = false;
                                                                }
                                                            }
                                                            if (allowChange)
                                                            {
                                                                item.DisplayName.PrimitiveValue = row.New;
                                                            }
                                                            found = true;
                                                        }
                                                        k++;
                                                    }
                                                }
                                                j++;
                                            }
                                        }
                                        i++;
                                    }
                                    if (!found)
                                    {
                                        row.ImportStatus = Application.ImportWarning_PhaseNotFound;
                                        row.ImportCheck = false;
                                    }
                                }
                                break;
                            case DataRowType.Category:
                                {
                                    // Trace for "Category/Phase/2/0": s is "2/0", so aindex is 1
                                    // and bindex is 0. A category index past the end leaves found
                                    // false.
                                    string s = row.ID.Substring("Category/Phase/".Length);
                                    int index = s.IndexOf("/");
                                    int aindex = int.Parse(s.Substring(0, index)) - 1;
                                    int bindex = int.Parse(s.Substring(index + 1));
                                    bool found = false;
                                    int i = 0;
                                    foreach (EventViewType evt in scenario.ScenarioFile.EventViews.EventViewCol)
                                    {
                                        if (i == aindex && evt.Categories != null && evt.Categories.CategoryCol != null)
                                        {
                                            int j = 0;
                                            foreach (CategoryType cat in evt.Categories.CategoryCol)
                                            {
                                                if (j == bindex)
                                                {
                                                    found = true;
                                                    if (!String.IsNullOrEmpty(cat.DisplayName.PrimitiveValue) && cat.DisplayName.PrimitiveValue.Trim() != row.Original.Trim())
                                                    {
                                                        row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, cat.DisplayName.PrimitiveValue);
                                                        row.ImportCheck = false;
                                                    }
                                                    if (allowChange)
                                                    {
                                                        cat.DisplayName.PrimitiveValue = row.New;
                                                    }
                                                    found = true;
                                                }
                                                j++;
                                            }
                                        }
                                        i++;
                                    }
                                    if (!found)
                                    {
                                        row.ImportStatus = Application.ImportWarning_PhaseNotFound;
                                        row.ImportCheck = false;
                                    }
                                }
                                break;
                            case DataRowType.State:
                            case DataRowType.StateInfo:
                                // State and StateInfo rows keep their full ID, because
                                // FindResponse skips to the text after "Phase/". With the last
                                // argument true it returns the execution element itself instead of
                                // its responses.
                                responses = FindResponse(scenario, row.ID, true);
                                if (responses.Count == 0)
                                {
                                    row.ImportStatus = Application.ImportWarning_StateNotFound;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    foreach (object o in responses)
                                    {
                                        if (o is ExecutionElementType)
                                        {
                                            ExecutionElementType executionElement = o as ExecutionElementType;
                                            // State rows carry the element's display name and
                                            // StateInfo rows its description; both use the same
                                            // path and differ only in the type prefix.
                                            if (row.RowType == DataRowType.State)
                                            {
                                                if (!String.IsNullOrEmpty(executionElement.DisplayName.PrimitiveValue) && executionElement.DisplayName.PrimitiveValue.Trim() != row.Original.Trim())
                                                {
                                                    row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, executionElement.DisplayName.PrimitiveValue);
                                                    row.ImportCheck = false;
                                                }
                                                if (allowChange)
                                                {
                                                    executionElement.DisplayName.PrimitiveValue = row.New;
                                                }
                                            }
                                            else if (row.RowType == DataRowType.StateInfo)
                                            {
                                                if (!String.IsNullOrEmpty(executionElement.Description.PrimitiveValue) && executionElement.Description.PrimitiveValue.Trim() != row.Original.Trim())
                                                {
                                                    row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, executionElement.Description.PrimitiveValue);
                                                    row.ImportCheck = false;
                                                }
                                                if (allowChange)
                                                {
                                                    executionElement.Description.PrimitiveValue = row.New;
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            case DataRowType.Condition:
                            case DataRowType.ConditionComment:
                                // The part before "/Condition" locates the frame or handler
                                // element. For example,
                                // "Condition/Phase/1/Frame/0/Condition/2/EVV" is resolved through
                                // "Condition/Phase/1/Frame/0".
                                responses = FindResponse(scenario, row.ID.Substring(0, row.ID.IndexOf("/Condition")), true);
                                if (responses.Count == 0)
                                {
                                    row.ImportStatus = Application.ImportWarning_StateNotFound;
                                    row.ImportCheck = false;
                                }
                                else
                                {
                                    foreach (object o in responses)
                                    {
                                        ExecutionElementType executionElement = o as ExecutionElementType;
                                        // An element with no conditions cannot hold the row's
                                        // target, so the row is marked and the next element is
                                        // tried.
                                        if (executionElement.Conditions == null || executionElement.Conditions.ConditionCol == null || executionElement.Conditions.ConditionCol.Count == 0)
                                        {
                                            row.ImportStatus = Application.ImportWarning_ConditionNotFound;
                                            row.ImportCheck = false;
                                            continue;
                                        }
                                        try
                                        {
                                            // Trace for
                                            // "ConditionComment/Phase/1/Frame/0/Condition/2/EVV/Comment/3/Comment":
                                            // s is "2/EVV/Comment/3/Comment", index 2 selects the
                                            // condition, s2 is "EVV/Comment/3/Comment", and s3
                                            // (the part up to the next slash) is the kind tag
                                            // "EVV". For a Condition row, s2 is just "EVV".
                                            string s = row.ID.Substring(row.ID.IndexOf("/Condition/") + "/Condition/".Length);
                                            string s01 = s.Substring(0, s.IndexOf("/"));
                                            int index = int.Parse(s01);
                                            AnyConditionType t = executionElement.Conditions.ConditionCol[index];
                                            IConditionType ct = null;
                                            string s2 = s.Substring(s01.Length + 1);
                                            string s3 = s2;
                                            if (s3.Contains("/"))
                                            {
                                                int i3 = s2.IndexOf("/");
                                                s3 = s2.Substring(0, i3);
                                            }
                                            // These tags match the ones the condition Export
                                            // overload writes. An unknown tag leaves ct null, so
                                            // the next member access throws into the catch below,
                                            // which reports the condition as not found.
                                            switch (s3)
                                            {
                                                case "AND":
                                                    ct = t.AndCondition;
                                                    break;
                                                case "OR":
                                                    ct = t.OrCondition;
                                                    break;
                                                case "COMP":
                                                    ct = t.CompositeEventCondition;
                                                    break;
                                                case "DRUG":
                                                    ct = t.DrugAmountCondition;
                                                    break;
                                                case "INF":
                                                    ct = t.DrugInfusionCondition;
                                                    break;
                                                case "EVT":
                                                    ct = t.EventCondition;
                                                    break;
                                                case "EVC":
                                                    ct = t.EventCountCondition;
                                                    break;
                                                case "EVV":
                                                    ct = t.EventValueCondition;
                                                    break;
                                                case "EVS":
                                                    ct = t.EventValueSetCondition;
                                                    break;
                                                case "EXP":
                                                    ct = t.ExpressionCondition;
                                                    break;
                                                case "PARAM":
                                                    ct = t.ParamValueCondition;
                                                    break;
                                                case "TIME":
                                                    ct = t.TimeoutCondition;
                                                    break;
                                                case "UDV":
                                                    ct = t.UserDefinedValueCondition;
                                                    break;
                                            }
                                            if (row.RowType == DataRowType.Condition)
                                            {
                                                if (!String.IsNullOrEmpty(ct.Description.PrimitiveValue) && ct.Description.PrimitiveValue.Trim() != row.Original.Trim())
                                                {
                                                    row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, ct.Description.PrimitiveValue);
                                                    row.ImportCheck = false;
                                                }
                                                if (allowChange)
                                                {
                                                    ct.Description.PrimitiveValue = row.New;
                                                }
                                            }
                                            else
                                            {
                                                // Continuing the trace: s4 is "Comment/3/Comment",
                                                // s5 is "3/Comment" and i4 is 3. s6 skips
                                                // "Comment/", the index and its slash, leaving
                                                // "Comment"; only that trailing form is accepted.
                                                string s4 = s2.Substring(s3.Length + 1);
                                                string s5 = s4.Substring("Comment/".Length);
                                                int index4 = s5.IndexOf("/");
                                                int i4 = int.Parse(s5.Substring(0, index4));
                                                string s6 = s4.Substring(1 + index4 + "Comment/".Length);

                                                if (s6 == "Comment")
                                                {
                                                    // The comment is looked up by position, matching the
                                                    // counter ExportCondition used, which also counts
                                                    // skipped empty comments.
                                                    CommentResponseType c = ct.Response.Responses.CommentResponses.CommentResponseCol[i4];

                                                    if (!String.IsNullOrEmpty(c.Comment.PrimitiveValue) && c.Comment.PrimitiveValue.Trim() != row.Original.Trim())
                                                    {
                                                        row.ImportStatus = String.Format(Application.ImportWarning_OriginalChanged, c.Comment.PrimitiveValue);
                                                        row.ImportCheck = false;
                                                    }
                                                    if (allowChange)
                                                    {
                                                        c.Comment.PrimitiveValue = row.New;
                                                    }
                                                }
                                                else
                                                {
                                                    row.ImportStatus = Application.ImportWarning_ConditionNotFound;
                                                    row.ImportCheck = false;
                                                }

                                            }
                                        }
                                        catch (Exception)
                                        {
                                            // Any parse or lookup failure for this element is
                                            // reported as a missing condition and does not reach
                                            // the outer catch.
                                            row.ImportStatus = Application.ImportWarning_ConditionNotFound;
                                            row.ImportCheck = false;
                                            continue;
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Any other failure is recorded on this row only, and the loop continues with
                    // the next row.
                    row.ImportStatus = Application.ImportWarning_UnknownError;
                    row.ImportCheck = false;
                }
            }
        }

        /// <summary>
        /// Updates every leaf condition in all phases whose IdToTest equals id and whose
        /// EventValueCondition string equals the old value. The tested id is left as it is.
        /// </summary>
        private void ReplaceConditionValue(string id, string orgValue, string newValue)
        {
            Scenario scenario = Globals.Shell.GetScenario();
            foreach (AnyConditionType cond in FindCondition(scenario, id))
            {
                if (cond.EventValueCondition != null && cond.EventValueCondition.StringValue == orgValue)
                {
                    cond.EventValueCondition.StringValue = newValue;
                }
            }
        }
        /// <summary>
        /// Collects leaf conditions that test the old id and, when the event was moved to a new id,
        /// those already testing the new one. Any of them whose EventValueSetCondition or
        /// EventValueCondition string equals the old value gets the new value and is pointed at
        /// newId. Both parts are checked on each condition.
        /// </summary>
        private void ReplaceConditionEnumValue(string oldId, string newId, string orgValue, string newValue)
        {
            Scenario scenario = Globals.Shell.GetScenario();

            List<AnyConditionType> conditions = FindCondition(scenario, oldId);
            if (newId != oldId)
            {
                conditions.AddRange(FindCondition(scenario, newId));
            }
            foreach (AnyConditionType cond in conditions)
            {
                if (cond.EventValueSetCondition != null && cond.EventValueSetCondition.StringValue == orgValue)
                {
                    cond.EventValueSetCondition.StringValue = newValue;
                    cond.EventValueSetCondition.IdToTest = newId;
                }
                if (cond.EventValueCondition != null && cond.EventValueCondition.StringValue == orgValue)
                {
                    cond.EventValueCondition.StringValue = newValue;
                    cond.EventValueCondition.IdToTest = newId;
                }
            }
        }

        /// <summary>
        /// Walks every phase's frame elements and every handler's elements and gathers the leaf
        /// conditions whose IdToTest equals id. Phases without Frames or Handlers are skipped. The
        /// result is a fresh list, so callers may append to it.
        /// </summary>
        private List<AnyConditionType> FindCondition(Scenario scen, string id)
        {

            List<AnyConditionType> conds = new List<AnyConditionType>();
            if (scen.ScenarioFile.EventViews != null)
            {
                for (int aIndex = 0; aIndex < scen.ScenarioFile.EventViews.EventViewCol.Count; aIndex++)
                {
                    EventViewType evt = scen.ScenarioFile.EventViews.EventViewCol[aIndex];
                    if (evt.Frames != null)
                    {
                        for (int j = 0; j < evt.Frames.ExecutionElementCol.Count; j++)
                        {
                            ExecutionElementType execElement = evt.Frames.ExecutionElementCol[j];
                            conds.AddRange(FindCondition(execElement, id));
                        }
                    }
                    if (evt.Handlers != null)
                    {
                        for (int j = 0; j < evt.Handlers.HandlerCol.Count; j++)
                        {
                            HandlerExecutionElementsType handlerElements = evt.Handlers.HandlerCol[j];
                            for (int j2 = 0; j2 < handlerElements.ExecutionElementCol.Count; j2++)
                            {
                                ExecutionElementType execElement = handlerElements.ExecutionElementCol[j2];
                                conds.AddRange(FindCondition(execElement, id));
                            }
                        }
                    }
                }
            }
            return conds;
        }
        /// <summary>
        /// Collects matches from each top-level condition of one element; an element without
        /// Conditions gives an empty list.
        /// </summary>
        private List<AnyConditionType> FindCondition(ExecutionElementType frame, string id)
        {
            List<AnyConditionType> conds = new List<AnyConditionType>();
            if (frame.Conditions != null)
            {
                foreach (AnyConditionType cond in frame.Conditions.ConditionCol)
                {
                    conds.AddRange(FindCondition(cond, id));
                }
            }
            return conds;
        }
        /// <summary>
        /// AND and OR nodes are never returned themselves. The search descends into both of their
        /// terms, so a condition nested at any depth is found. Any other node is returned when its
        /// IdToTest equals id.
        /// </summary>
        private List<AnyConditionType> FindCondition(AnyConditionType cond, string id)
        {
            List<AnyConditionType> conds = new List<AnyConditionType>();
            if (cond.AndCondition != null)
            {
                conds.AddRange(FindCondition(cond.AndCondition.LeftTerm, id));
                conds.AddRange(FindCondition(cond.AndCondition.RightTerm, id));
            }
            else if (cond.OrCondition != null)
            {
                conds.AddRange(FindCondition(cond.OrCondition.LeftTerm, id));
                conds.AddRange(FindCondition(cond.OrCondition.RightTerm, id));
            }
            else if (cond.IdToTest() == id)
            {
                conds.Add(cond);
            }
            return conds;
        }

        /// <summary>
        /// Parses a response or element path and returns the matching objects. After "Phase/" comes
        /// a one-based phase number, then either "Frame/&lt;i&gt;" or
        /// "Auto/&lt;handler&gt;/&lt;element&gt;". When findFrameInsteadOfResponse is false, the
        /// path continues with "Entry" or "Exit", then "Comment" or "Instructor" and a response
        /// index. Otherwise the element itself is returned.
        /// </summary>
        private List<object> FindResponse(Scenario scen, string idstring, bool findFrameInsteadOfResponse = false)
        {
            // Trace for "Phase/2/Auto/3/0/Exit/Instructor/1": pindex is 1, framecheck is "Auto",
            // framecount is 3 (the handler), autoframecount is 0 (the element), frametype is
            // "Exit", responseidstring is "Instructor" and autocount is 1. For
            // "Phase/2/Frame/4/Entry/Comment/0", framecount is 4 and no element index is read.
            string s = idstring.Substring(idstring.IndexOf("Phase/") + "Phase/".Length);
            int index = s.IndexOf("/");
            int pindex = int.Parse(s.Substring(0, index)) - 1;
            string s2 = s.Substring(index + 1);
            index = s2.IndexOf("/");
            string framecheck = s2.Substring(0, index);
            string s3 = s2.Substring(index + 1);
            index = s3.IndexOf("/");
            // Element-only paths such as "Phase/2/Frame/4" end after the index, so the whole
            // remainder is parsed as the number.
            if (index == -1) { index = s3.Length; }
            int framecount = int.Parse(s3.Substring(0, index));
            int autocount = 0;
            int autoframecount = 0;
            string frametype = "";
            string responseidstring = "";
            // Handler frame lookups still need the element index that follows the handler index.
            if (findFrameInsteadOfResponse && framecheck == "Auto")
            {
                autoframecount = int.Parse(s3.Substring(index + 1));
            }
            // Response lookups read the remaining segments. A missing slash among them makes
            // Substring throw, and PerformImport's catch turns that into the row's status.
            if (!findFrameInsteadOfResponse)
            {
                string s4 = s3.Substring(index + 1);
                if (framecheck == "Auto")
                {
                    index = s4.IndexOf("/");
                    autoframecount = int.Parse(s4.Substring(0, index));
                    s4 = s4.Substring(index + 1);
                }
                index = s4.IndexOf("/");
                frametype = s4.Substring(0, index);
                string s5 = s4.Substring(index + 1);
                index = s5.IndexOf("/");
                responseidstring = s5.Substring(0, index);
                autocount = int.Parse(s5.Substring(index + 1));
            }
            List<object> objs = new List<object>();

            // Only the view at pindex is examined; the others are skipped by counting.
            int i = 0;
            foreach (EventViewType evt in scen.ScenarioFile.EventViews.EventViewCol)
            {
                if (i != pindex)
                {
                    i++;
                    continue;
                }
                // Only the collection named by framecheck is searched. An empty Frames collection
                // is replaced with null on the scenario, so this lookup can change the scenario
                // even when allowChange is false.
                if (evt.Frames != null && framecheck == "Frame")
                {
                    if (evt.Frames.ExecutionElementCol.Count == 0)
                    {
                        evt.Frames = null;
                    }
                    else
                    {
                        int j = 0;
                        foreach (ExecutionElementType frm in evt.Frames.ExecutionElementCol)
                        {
                            if (j == framecount)
                            {
                                if (findFrameInsteadOfResponse)
                                {
                                    objs.Add(frm);
                                }
                                else if (frametype == "Entry" && frm.EntryResponse != null)
                                {
                                    objs.AddRange(FindResponse(frm.EntryResponse, responseidstring, autocount));
                                }
                                else if (frametype == "Exit" && frm.ExitResponse != null)
                                {
                                    objs.AddRange(FindResponse(frm.ExitResponse, responseidstring, autocount));
                                }
                            }
                            j++;
                        }
                    }
                }
                // Handler paths select handler framecount, then its element autoframecount. An
                // empty Handlers collection is likewise set to null.
                if (evt.Handlers != null && framecheck == "Auto")
                {
                    if (evt.Handlers.HandlerCol.Count == 0)
                    {
                        evt.Handlers = null;
                    }
                    else
                    {
                        int j = 0;
                        foreach (HandlerExecutionElementsType handler in evt.Handlers.HandlerCol)
                        {
                            if (j == framecount)
                            {
                                int k = 0;
                                foreach (ExecutionElementType frm in handler.ExecutionElementCol)
                                {
                                    if (k == autoframecount)
                                    {
                                        if (findFrameInsteadOfResponse)
                                        {
                                            objs.Add(frm);
                                        }
                                        else if (frametype == "Entry" && frm.EntryResponse != null)
                                        {
                                            objs.AddRange(FindResponse(frm.EntryResponse, responseidstring, autocount));
                                        }
                                        else if (frametype == "Exit" && frm.ExitResponse != null)
                                        {
                                            objs.AddRange(FindResponse(frm.ExitResponse, responseidstring, autocount));
                                        }
                                    }
                                    k++;
                                }
                            }
                            j++;
                        }
                    }
                }
                i++;
            }
            return objs;
        }

        /// <summary>
        /// Returns the response at respIndex from the comment list ("Comment") or the
        /// instructor-feedback list ("Instructor"). Any other type name, a missing list or an index
        /// past the end gives an empty list.
        /// </summary>
        private List<object> FindResponse(ResponseGroupType resp, string respType, int respIndex)
        {
            List<object> objs = new List<object>();

            if (respType == "Comment" && resp.Responses.CommentResponses != null)
            {
                int i = 0;
                foreach (CommentResponseType comment in resp.Responses.CommentResponses.CommentResponseCol)
                {
                    if (i == respIndex)
                    {
                        objs.Add(comment);
                    }
                    i++;
                }
            }
            if (respType == "Instructor" && resp.Responses.InstructorFeedbackResponses != null)
            {
                int i = 0;
                foreach (InstructorFeedbackResponseType comment in resp.Responses.InstructorFeedbackResponses.InstructorFeedbackResponseCol)
                {
                    if (i == respIndex)
                    {
                        objs.Add(comment);
                    }
                    i++;
                }
            }
            return objs;
        }



        /// <summary>
        /// Matches events by EventId within one view-item collection. For an id containing
        /// "/COMPOSITE/", only the part before the first occurrence is matched here. For a
        /// composite match, the rest is searched among its children, so "A/COMPOSITE/B/COMPOSITE/C"
        /// descends two levels. A matching event that is not composite is returned itself. Every
        /// match is kept, not only the first.
        /// </summary>
        private List<AnyViewItemType> FindEvents(XmlObjectCollection<AnyViewItemType> items, string id)
        {

            bool isComposite = false;
            string compositeId = "";
            if (id.Contains("/COMPOSITE/"))
            {
                int index = id.IndexOf("/COMPOSITE/");
                compositeId = id.Substring(index + "/COMPOSITE/".Length);
                id = id.Substring(0, index);
                isComposite = true;
            }
            List<AnyViewItemType> events = new List<AnyViewItemType>();
            foreach (AnyViewItemType e in items)
            {
                if (e.EventId() == id)
                {
                    if (isComposite && e.IsComposite())
                    {
                        events.AddRange(FindEvents(e.CompositeViewItem.ViewItems.ViewItemCol, compositeId));
                    }
                    else
                    {
                        events.Add(e);
                    }
                }
            }
            return events;
        }
        /// <summary>
        /// idstring must start with "Phase/&lt;n&gt;/". For example, "Phase/3/&lt;event path&gt;"
        /// searches only the third event view, across every category and sub-category, and returns
        /// every occurrence of the event there.
        /// </summary>
        private List<AnyViewItemType> FindEvents(Scenario scen, string idstring)
        {
            string s = idstring.Substring("Phase/".Length);
            int index = s.IndexOf("/");
            int pindex = int.Parse(s.Substring(0, index)) - 1;
            string s2 = s.Substring(index + 1);
            List<AnyViewItemType> events = new List<AnyViewItemType>();

            int i = 0;
            foreach (EventViewType evt in scen.ScenarioFile.EventViews.EventViewCol)
            {
                if (i != pindex)
                {
                    i++;
                    continue;
                }
                if (evt.Categories != null && evt.Categories.CategoryCol != null)
                {
                    foreach (CategoryType cat in evt.Categories.CategoryCol)
                    {
                        foreach (ViewItemsType itm in cat.ViewItemsCol)
                        {
                            events.AddRange(FindEvents(itm.ViewItemCol, s2));
                        }
                    }
                }
                i++;
            }
            return events;
        }


        #region Import Export utilities
        /// <summary>
        /// Lets the user pick a file and chooses the reader by extension, compared
        /// case-insensitively. CSV is tested first, and a file with neither suffix does nothing.
        /// </summary>
        public static void Import()
        {
            var fileDialog = new CustomOpenFileDialog(FileLocationEnum.SIMDESIGNER);
            fileDialog.SetFilter(FileSuffixEnum.XML, FileSuffixEnum.CSV);
            if (fileDialog.ShowDialog().GetValueOrDefault())
            {
                if (fileDialog.File.FullName.ToLower().EndsWith(FileLocationFilter.GetDefaultSuffix(FileSuffixEnum.CSV, true).ToLower()))
                {
                    ImportTextsViewModel.ImportCSV(fileDialog.File.FullName);
                    return;
                }
                if (fileDialog.File.FullName.ToLower().EndsWith(FileLocationFilter.GetDefaultSuffix(FileSuffixEnum.XML, true).ToLower()))
                {
                    ImportTextsViewModel.ImportXML(fileDialog.File.FullName);
                }
            }
        }
        /// <summary>
        /// Reads the CSV in four stages: skip until a row containing the scenario or language
        /// header; take the very next row as their values; skip empty rows up to the column header
        /// row; then turn each later row into a DataRow. The resulting dialog is shown modally.
        /// Access denial and any IOException, including a missing file, show the file-locked
        /// message.
        /// </summary>
        public static void ImportCSV(string filename)
        {
            try
            {
                string scenarioName = null;
                string scenarioLanguage = null;
                List<DataRow> rows = new List<DataRow>();
                using (CsvReader csv = new CsvReader(filename))
                {
                    bool found1 = false;
                    bool found2 = false;
                    bool found3 = false;
                    // Every index defaults to 0, so a header absent from the file reads the first
                    // column.
                    int scenarioNameIndex = 0;
                    int scenarioLanguageIndex = 0;
                    int idIndex = 0;
                    int origIndex = 0;
                    int newIndex = 0;
                    int contextIndex = 0;
                    foreach (string[] row in csv.RowEnumerator)
                    {
                        // The "sep=;" line also comes through here; it is scanned but matches no
                        // header.
                        if (!found1)
                        {
                            if (row.Length == 0) continue;
                            if (String.IsNullOrEmpty(row[0])) continue;

                            for (int i = 0; i < row.Length; i++)
                            {
                                if (row[i].Equals(scenarioHeader, StringComparison.OrdinalIgnoreCase))
                                {
                                    scenarioNameIndex = i;
                                    found1 = true;
                                }
                                if (row[i].Equals(langHeader, StringComparison.OrdinalIgnoreCase))
                                {
                                    scenarioLanguageIndex = i;
                                    found1 = true;
                                }
                            }
                        }
                        else if (found1 && !found2)
                        {
                            // Taken from the row directly after the header row, with no blank-line
                            // skipping.
                            scenarioName = row[scenarioNameIndex];
                            scenarioLanguage = row[scenarioLanguageIndex];
                            found2 = true;
                        }
                        else if (found2 && !found3)
                        {
                            if (row.Length == 0) continue;
                            if (String.IsNullOrEmpty(row[0])) continue;
                            // The first non-empty row after the values is taken as the column
                            // header row, whether or not it holds the expected headers.
                            found3 = true;
                            for (int i = 0; i < row.Length; i++)
                            {
                                if (row[i].Equals(idHeader, StringComparison.OrdinalIgnoreCase))
                                {
                                    idIndex = i;
                                }
                                if (row[i].Equals(idContext, StringComparison.OrdinalIgnoreCase))
                                {
                                    contextIndex = i;
                                }
                                if (row[i].Equals(orgHeader, StringComparison.OrdinalIgnoreCase))
                                {
                                    origIndex = i;
                                }
                                if (row[i].Equals(newHeader, StringComparison.OrdinalIgnoreCase))
                                {
                                    newIndex = i;
                                }
                            }
                        }
                        else if (found3)
                        {
                            try
                            {
                                // A data row needs at least three cells, a non-empty new text and
                                // a non-empty ID, so rows with no translation are never imported
                                // from CSV. Rows that throw, such as one too short for a column
                                // index or one with an unknown type prefix, are dropped by the
                                // empty catch.
                                if (row.Length >= 3 && !String.IsNullOrEmpty(row[newIndex]) && row[idIndex] != null && row[idIndex].Length > 0)
                                {
                                    DataRow data = new DataRow(row[idIndex], row[origIndex], row[newIndex], row[contextIndex]);
                                    rows.Add(data);
                                };
                            }
                            catch { }
                        }
                    }
                }
                // Rows from the file go through the constructor's dry run before the dialog
                // appears.
                ImportTextsViewModel vm = new ImportTextsViewModel(scenarioName, scenarioLanguage, rows);
                Globals.WindowManager.ShowDialog(vm, null);
            }
            catch (UnauthorizedAccessException)
            {
                System.Windows.MessageBox.Show(Application.TextImport_FileLocked);
            }
            catch (IOException)
            {
                System.Windows.MessageBox.Show(Application.TextImport_FileLocked);
            }
        }
        /// <summary>
        /// Deserializes the translations document and keeps rows with a non-empty id. The scenario
        /// name and language come from the open scenario, not from the file, so PerformImport never
        /// adds mismatch warnings for XML imports.
        /// </summary>
        public static void ImportXML(string filename)
        {
            try
            {
                XmlSerializer xmlSer = new XmlSerializer(typeof(XmlFormatMainClass));

                XmlFormatMainClass root;
                using (Stream stream = File.OpenRead(filename))
                {
                    root = (XmlFormatMainClass)xmlSer.Deserialize(stream);
                }
                List<DataRow> rows = new List<DataRow>();
                // Unlike the CSV path, rows with an empty translation are kept here; PerformImport
                // unticks them.
                foreach (XmlFormatRow row in root.rows)
                {
                    if (!String.IsNullOrEmpty(row.id))
                    {
                        DataRow data = new DataRow(row.id, row.original, row.translation, row.context);
                        rows.Add(data);
                    };
                }
                Scenario s = Globals.Shell.GetScenario();
                string scenarioName = s.ScenarioName;
                string scenarioLanguage = s.ScenarioInfo.DefaultLanguage;
                ImportTextsViewModel vm = new ImportTextsViewModel(scenarioName, scenarioLanguage, rows);
                Globals.WindowManager.ShowDialog(vm, null);
            }
            catch (UnauthorizedAccessException)
            {
                System.Windows.MessageBox.Show(Application.TextImport_FileLocked);
            }
            catch (IOException)
            {
                System.Windows.MessageBox.Show(Application.TextImport_FileLocked);
            }
        }

        /// <summary>
        /// Proposes "&lt;scenario name&gt;.xml" and writes ExportXml's result as UTF-8 bytes to the
        /// chosen file. Cancelling the dialog writes nothing.
        /// </summary>
        public static void Export()
        {

            CustomSaveFileDialog fileDialog = new CustomSaveFileDialog(Globals.Shell.GetScenario().ScenarioName + ".xml", FileLocationEnum.SIMDESIGNER);
            if (fileDialog.ShowDialog().GetValueOrDefault())
            {
                try
                {
                    using (Stream stream = fileDialog.OpenFile())
                    {
                        byte[] bytes = Encoding.UTF8.GetBytes(ExportXml());
                        stream.Write(bytes, 0, bytes.Length);
                    }
                    System.Windows.MessageBox.Show(Application.TextExport_Done);
                }
                catch (UnauthorizedAccessException)
                {
                    System.Windows.MessageBox.Show(Application.TextImport_FileLocked);
                }
                catch (IOException)
                {
                    System.Windows.MessageBox.Show(Application.TextImport_FileLocked);
                }
            }

        }

        /// <summary>
        /// Builds the CSV layout that ImportCSV reads back, with ';' as separator: a "sep=;" line,
        /// the scenario and language headers, their values, a blank line, the column header row and
        /// one line per exported row.
        /// </summary>
        public static string ExportCSV()
        {
            string r = "";
            Scenario s = Globals.Shell.GetScenario();
            foreach (DataRow row in ImportTextsViewModel.ExportRows())
            {

                r += row.ToCSV() + Environment.NewLine;
            }
            return "sep=;" + Environment.NewLine + scenarioHeader + ";" + langHeader + Environment.NewLine + Csv.Escape(s.ScenarioName) + ";" + Csv.Escape(s.ScenarioInfo.DefaultLanguage) + Environment.NewLine + Environment.NewLine + DataRow.GetCSVHeader() + Environment.NewLine + r;
        }
        /// <summary>
        /// Serializes ExportRows into the translations XML; a null new text is written as an empty
        /// translation.
        /// </summary>
        public static string ExportXml()
        {
            XmlSerializer xmlSer = new XmlSerializer(typeof(XmlFormatMainClass));
            MemoryStream xml = new MemoryStream();
            XmlFormatMainClass mainClass = new XmlFormatMainClass();
            mainClass.rows = new List<XmlFormatRow>();
            foreach (DataRow row in ImportTextsViewModel.ExportRows())
            {
                XmlFormatRow r = new XmlFormatRow();
                r.id = row.ID;
                r.context = row.Context;
                r.original = row.Original;
                r.translation = row.New;
                if (r.translation == null) r.translation = "";
                mainClass.rows.Add(r);
            }
            xmlSer.Serialize(xml, mainClass);
            // GetBuffer returns the stream's whole backing array, which can be longer than the
            // data, so only the first Length bytes are decoded.
            return System.Text.Encoding.UTF8.GetString(xml.GetBuffer(), 0, (int)xml.Length);
        }
        #endregion

        #region Internal Classes
        /// <summary>
        /// One translatable text: its path-like ID, context, original and new text, plus the
        /// per-import status and tick that the dialog binds to.
        /// </summary>
        public class DataRow : ViewModelBase
        {
            public DataRow()
            {

            }
            /// <summary>
            /// Parses RowType from the text before the first '/', ignoring case. An unknown prefix
            /// makes Enum.Parse throw. An ID with no '/' after its first character leaves RowType
            /// at its default, Phase. A null id is stored as empty.
            /// </summary>
            public DataRow(string id, string org, string newText, string context)
            {
                if (id == null) { id = ""; }
                int index = id.IndexOf("/");
                if (index > 0)
                {
                    string t = id.Substring(0, index);
                    this.RowType = (DataRowType)Enum.Parse(typeof(DataRowType), t, true);
                }
                this.ID = id;
                this.Original = org;
                this.New = newText;
                this.Context = context;
            }
            /// <summary>
            /// Prefixes the type name, so Export can pass paths without it; for example, Category
            /// with "Phase/2/0" gives "Category/Phase/2/0".
            /// </summary>
            public DataRow(DataRowType aType, string id, string org, string newText, string context)
            {
                this.RowType = aType;
                this.ID = RowType.ToString() + "/" + id;
                this.Original = org;
                this.New = newText;
                this.Context = context;
            }


            public DataRowType RowType { get; set; }
            public string ID { get; set; }
            public string Context { get; set; }
            public string Original { get; set; }
            public string New { get; set; }


            /// <summary>
            /// Explains why a row was unticked or what importing it does. PerformImport overwrites
            /// it for failing rows and appends the value-import note for value rows.
            /// </summary>
            private string _importStatus = "";
            public string ImportStatus
            {
                get { return _importStatus; }
                set
                {
                    _importStatus = value;
                    NotifyOfPropertyChange(() => ImportStatus);
                }
            }

            /// <summary>
            /// Rows start ticked; the dry run unticks the ones that cannot or should not be
            /// applied.
            /// </summary>
            private bool _importCheck = true;
            public bool ImportCheck
            {
                get { return _importCheck; }
                set
                {
                    _importCheck = value;
                    NotifyOfPropertyChange(() => ImportCheck);
                }
            }

            /// <summary>
            /// The same four strings as idHeader, idContext, orgHeader and newHeader, in the column
            /// order ToCSV writes.
            /// </summary>
            public static string GetCSVHeader()
            {
                return "### ID ###;### CONTEXT ###;### ORIGINAL ###;### NEW ###";
            }
            /// <summary>
            /// Each field passes through Csv.Escape, which needs a non-null string.
            /// </summary>
            public string ToCSV()
            {
                return Csv.Escape(this.ID) + ";" + Csv.Escape(this.Context) + ";" + Csv.Escape(this.Original) + ";" + Csv.Escape(this.New);
            }
        }




        /// <summary>
        /// Reads a CSV stream line by line and yields each record as an array of unescaped cells.
        /// Lines are joined while quotes are unbalanced, so a quoted field can span several lines.
        /// </summary>
        public sealed class CsvReader : IDisposable
        {
            /// <summary>
            /// Splits on a semicolon only when the rest of the line holds an even number of quote
            /// characters, that is, when the separator lies outside quotes. The comma pattern does
            /// the same for commas.
            /// </summary>
            private static Regex rexCsvSplitter = new Regex(@";(?=(?:[^""]*""[^""]*"")*(?![^""]*""))");
            private static Regex rexCsvSplitterComma = new Regex(@",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))");
            /// <summary>
            /// Matches a line with an odd number of quote characters, meaning a quoted field is
            /// still open at the end of the line.
            /// </summary>
            private static readonly Regex rexRunOnLine = new Regex(@"^[^""]*(?:""[^""]*""[^""]*)*""[^""]*$");
            private long __rowno = 0;
            private TextReader __reader;

            /// <summary>
            /// Opens the file read-only; FileMode.Open throws when the file does not exist.
            /// </summary>
            public CsvReader(string fileName) : this(new System.IO.FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
            }

            public CsvReader(Stream stream)
            {
                __reader = new StreamReader(stream);
            }

            /// <summary>
            /// A lazy iterator: nothing is read until enumeration starts. Comma is the separator
            /// until a line starting with "sep=" appears; "sep=;" switches to semicolons for that
            /// line and all later ones. The sep line itself is yielded as a record. The reader is
            /// closed once input ends.
            /// </summary>
            public System.Collections.IEnumerable RowEnumerator
            {
                get
                {
                    if (null == __reader)
                        throw (new Exception("I can't start reading without CSV input."));

                    __rowno = 0;
                    string sLine;
                    string sNextLine;
                    bool isColonSep = false;


                    while ((sLine = __reader.ReadLine()) != null)
                    {
                        if (sLine.StartsWith("sep=")){
                            // Any other "sep=" value selects commas.
                            isColonSep = sLine.StartsWith("sep=;");
                        }

                        // Appends continuation lines with "\n" until the quotes balance or input
                        // runs out.
                        while (rexRunOnLine.IsMatch(sLine) && (sNextLine = __reader.ReadLine()) != null)
                            sLine += "\n" + sNextLine;


                        // Counts logical records, so a record spanning several lines counts once.
                        __rowno++;
                        string[] values;
                        if (isColonSep)
                        {
                            values = rexCsvSplitter.Split(sLine);
                        }
                        else
                        {
                            values = rexCsvSplitterComma.Split(sLine);
                        }

                        // Cells are unescaped only after splitting, so quoted separators survive
                        // the split.
                        for (int i = 0; i < values.Length; i++){
                            values[i] = Csv.Unescape(values[i]);
                        }
                        yield return values;
                    }
                    __reader.Close();
                }
            }

            /// <summary>
            /// Number of records yielded so far in the current enumeration; it restarts at 0 when
            /// enumeration begins.
            /// </summary>
            public long RowIndex
            {
                get { return __rowno; }
            }

            public void Dispose()
            {
                if (__reader != null) __reader.Dispose();
            }
        }
        /// <summary>
        /// Quoting helpers for the semicolon-separated format.
        /// </summary>
        public static class Csv
        {
            private static Char[] CHARACTERS_THAT_MUST_BE_QUOTED = { ';', '"', '\n' };
            private const string QUOTE = "\"";
            private const string ESCAPED_QUOTE = "\"\"";

            /// <summary>
            /// Doubles each quote, then wraps the text in quotes if it holds a semicolon, a quote
            /// or a line feed. Trace: a;"b" becomes a;""b"" and is then wrapped in outer quotes. A
            /// comma alone does not cause quoting. s must not be null.
            /// </summary>
            public static string Escape(string s)
            {
                if (s.Contains(QUOTE))
                    s = s.Replace(QUOTE, ESCAPED_QUOTE);

                if (s.IndexOfAny(CHARACTERS_THAT_MUST_BE_QUOTED) > -1)
                    s = QUOTE + s + QUOTE;

                return s;
            }
            /// <summary>
            /// Reverses Escape. Only a value that both starts and ends with a quote has those
            /// quotes stripped and its doubled quotes collapsed; any other value is returned
            /// unchanged.
            /// </summary>
            public static string Unescape(string s)
            {
                if (s.StartsWith(QUOTE) && s.EndsWith(QUOTE))
                {
                    s = s.Substring(1, s.Length - 2);

                    if (s.Contains(ESCAPED_QUOTE))
                        s = s.Replace(ESCAPED_QUOTE, QUOTE);
                }

                return s;
            }
        }


        /// <summary>
        /// Root of the XML format: a translations element whose rows element holds one row element
        /// per text.
        /// </summary>
        [XmlRoot(ElementName = "translations")]
        public class XmlFormatMainClass
        {
            [XmlArray("rows")]
            [XmlArrayItem("row")]
            public List<XmlFormatRow> rows { get; set; }
        }

        /// <summary>
        /// id and context are written as attributes; original and translation are written as child
        /// elements.
        /// </summary>
        public class XmlFormatRow
        {
            [XmlAttribute]
            public string id;
            [XmlAttribute]
            public string context;
            [XmlElement]
            public string original;
            [XmlElement]
            public string translation;

        }

        #endregion
        #region Export
        /// <summary>
        /// Collects every exportable text of the open scenario in a fixed order: the learner brief
        /// when non-empty, then scenario info, then the scenario file's phases, then assessment
        /// texts. This is the row order in exported files.
        /// </summary>
        public static List<DataRow> ExportRows()
        {
            Scenario scenario = Globals.Shell.GetScenario();
            List<DataRow> dataRows = new List<DataRow>();
            if (scenario.ScenarioPatient != null && !String.IsNullOrEmpty(scenario.ScenarioPatient.LearnerBrief.PrimitiveValue))
            {
                // The brief is a single row, "Brief/0", with the type name as its context.
                dataRows.Add(new DataRow(DataRowType.Brief, "0", scenario.ScenarioPatient.LearnerBrief.PrimitiveValue, "", DataRowType.Brief.ToString()));
            }
            dataRows.AddRange(Export(scenario.ScenarioInfo));
            dataRows.AddRange(Export(scenario, scenario.ScenarioFile));

            List<Tuple<string, string, string>> ads = scenario.GetAssessmentTexts();
            if (ads != null)
            {
                foreach (Tuple<string, string, string> t in ads)
                {
                    // Assessment rows take their ID (type prefix included) from the first tuple
                    // item, the original from the second and the context from the third.
                    dataRows.Add(new DataRow(t.Item1, t.Item2, "", t.Item3));
                }
            }
            return dataRows;
        }


        /// <summary>
        /// Emits rows per event view (phase): the phase name with a one-based ID, its categories,
        /// sub-categories and events, its frame states with their conditions, and its handler
        /// elements. Frames use "Phase/&lt;n&gt;/Frame/&lt;i&gt;" and handler elements
        /// "Phase/&lt;n&gt;/Auto/&lt;handler&gt;/&lt;element&gt;", the paths FindResponse parses.
        /// </summary>
        public static List<DataRow> Export(Scenario scenarioBase, ScenarioFile scenario)
        {
            // eventDict is shared across phases and keyed by phase path plus event id. An event
            // listed several times in one phase yields one set of rows, while the same event in
            // another phase yields its own set.
            Dictionary<string, AnyViewItemType> eventDict = new Dictionary<string, AnyViewItemType>();
            Dictionary<string, CategoryType> catDict = new Dictionary<string, CategoryType>();
            List<DataRow> dataRows = new List<DataRow>();

            int aIndex = 0;
            foreach (EventViewType evt in scenario.EventViews.EventViewCol)
            {
                // Created per phase to supply LifecycleIndex when handler trigger descriptions are
                // formatted.
                SimDesigner.ViewModels.LifeCycleViewModel phaseViewModel = new SimDesigner.ViewModels.LifeCycleViewModel(scenarioBase, evt, aIndex, 0);
                dataRows.Add(new DataRow(DataRowType.Phase, (aIndex + 1).ToString() ?? "", evt.DisplayName.PrimitiveValue, "", DataRowType.Phase.ToString()));
                string baseid = "Phase/" + (aIndex + 1).ToString();
                if (evt.Categories != null && evt.Categories.CategoryCol != null)
                {
                    int i = 0;
                    foreach (CategoryType cat in evt.Categories.CategoryCol)
                    {
                        // Category paths are "Phase/<n>/<i>" with a zero-based category index.
                        string newid = baseid + "/" + i.ToString();
                        if (!catDict.ContainsKey(newid))
                        {
                            dataRows.Add(new DataRow(DataRowType.Category, newid, cat.DisplayName.PrimitiveValue, "", DataRowType.Category.ToString()));
                            catDict.Add(newid, cat);
                        }
                        dataRows.AddRange(ExportViewItems(eventDict, baseid, newid, cat.ViewItemsCol));
                        i++;
                    }
                }
                if (evt.Frames != null)
                {
                    // An empty frame collection is replaced with null on the scenario itself, so
                    // exporting can change the scenario.
                    if (evt.Frames.ExecutionElementCol.Count == 0)
                    {
                        evt.Frames = null;
                    }
                    else
                    {
                        int i = 0;
                        foreach (ExecutionElementType frame in evt.Frames.ExecutionElementCol)
                        {
                            // The frame's display name is also passed as the state name used in
                            // the context of its response rows.
                            dataRows.AddRange(Export(scenarioBase, phaseViewModel, baseid + "/Frame/" + i.ToString(), frame, frame.DisplayName.PrimitiveValue));
                            // Frame conditions are exported with "/Condition/<j>" appended, the
                            // marker the Condition import cases search for.
                            if (frame.Conditions != null && frame.Conditions.ConditionCol != null && frame.Conditions.ConditionCol.Count > 0)
                            {
                                int j = 0;
                                foreach (AnyConditionType cond in frame.Conditions.ConditionCol)
                                {
                                    dataRows.AddRange(Export(scenarioBase, phaseViewModel, baseid + "/Frame/" + i.ToString() + "/Condition/" + j.ToString(), cond));
                                    j++;
                                }
                            }
                            i++;
                        }
                    }

                }
                if (evt.Handlers != null)
                {
                    if (evt.Handlers.HandlerCol.Count == 0)
                    {
                        evt.Handlers = null;
                    }
                    else
                    {
                        int i = 0;
                        foreach (HandlerExecutionElementsType handler in evt.Handlers.HandlerCol)
                        {
                            int j = 0;
                            foreach (ExecutionElementType frame in handler.ExecutionElementCol)
                            {
                                // Handler elements get no state name, because their response
                                // contexts describe the trigger condition instead. Their
                                // conditions are not exported as rows.
                                dataRows.AddRange(Export(scenarioBase, phaseViewModel, baseid + "/Auto/" + i.ToString() + "/" + j.ToString(), frame, null));
                                j++;
                            }
                            i++;
                        }
                    }

                }
                aIndex++;
            }

            return dataRows;
        }

        /// <summary>
        /// Writes one SubCategory row per view-item group, indexed from 0 within the category, then
        /// the rows of every event in that group.
        /// </summary>
        private static List<DataRow> ExportViewItems(Dictionary<string, AnyViewItemType> eventDictionary, string baseid, string catid, XmlObjectCollection<ViewItemsType> viewItemsColl)
        {
            List<DataRow> dataRows = new List<DataRow>();
            int i = -1;
            foreach (ViewItemsType viewItems in viewItemsColl)
            {
                i++;
                dataRows.Add(new DataRow(DataRowType.SubCategory, catid + "/" + i.ToString(), viewItems.DisplayName.PrimitiveValue, "", DataRowType.SubCategory.ToString()));

                foreach (AnyViewItemType viewItem in viewItems.ViewItemCol)
                {
                    dataRows.AddRange(ExportViewItem(eventDictionary, baseid, catid, viewItem));
                }
            }
            return dataRows;
        }

        /// <summary>
        /// Writes an event's rows the first time it is seen in this phase: its name row, its enum
        /// entries, its preselected string value and, for composite events, its children. Children
        /// use the parent path plus "/COMPOSITE" as their base, giving IDs like
        /// "Phase/1/&lt;parent&gt;/COMPOSITE/&lt;child&gt;", which FindEvents splits.
        /// </summary>
        private static List<DataRow> ExportViewItem(Dictionary<string, AnyViewItemType> eventDictionary, string baseid, string catid, AnyViewItemType viewItem)
        {
            List<DataRow> dataRows = new List<DataRow>();
            string newid = baseid + "/" + viewItem.EventId();
            string eventIdString = viewItem.EventId();
            // Keeps only the text after the last '.', which is used in the context label.
            eventIdString = eventIdString.Substring(eventIdString.LastIndexOf(".") + 1);
            if (!eventDictionary.ContainsKey(newid))
            {
                eventDictionary.Add(newid, viewItem);

                // Custom events without an alias export the id with "Custom.Event." removed.
                // Built-in ones without an alias export it with "Zalrevel.Event." removed. Events
                // with an alias export the alias.
                if (viewItem.EventId().StartsWith("Custom", StringComparison.OrdinalIgnoreCase))
                {
                    if (!String.IsNullOrEmpty(viewItem.Alias()))
                    {
                        dataRows.Add(new DataRow(DataRowType.Alias, newid, viewItem.Alias(), "", "Alias for event " + eventIdString));
                    }
                    else
                    {
                        dataRows.Add(new DataRow(DataRowType.Custom, newid, viewItem.EventId().Substring("Custom.Event.".Length), "", "Alias for event " + eventIdString));
                    }
                }
                else if (!String.IsNullOrEmpty(viewItem.Alias()))
                {
                    dataRows.Add(new DataRow(DataRowType.Alias, newid, viewItem.Alias(), "", "Alias for event " + eventIdString));
                }
                else
                {
                    dataRows.Add(new DataRow(DataRowType.Event, newid, viewItem.EventId().Substring("Zalrevel.Event.".Length), "", "Alias for event " + eventIdString)); 
                }

                // Enum entries get the event path plus a zero-based index, the form the EnumValue
                // import case splits at the last '/'.
                if(viewItem.EnumEvent != null)
                {
                    int j = 0;
                    foreach(EnumValueType e in viewItem.EnumEvent.EnumValueCol)
                    {
                        dataRows.Add(new DataRow(DataRowType.EnumValue, newid + "/" + j.ToString(), e.PrimitiveValue, "", ""));
                        j++;
                    }
                }
                // A preselected value is exported only when the string event reports it as valid.
                if(viewItem.StringEvent != null && viewItem.StringEvent.IsValidPreselectedValue)
                {
                    dataRows.Add(new DataRow(DataRowType.Value, newid, viewItem.StringEvent.PreselectedValue, "", ""));
                }
                if (viewItem.CompositeViewItem != null)
                {
                    foreach (AnyViewItemType subViewItem in viewItem.CompositeViewItem.ViewItems.ViewItemCol)
                    {
                        dataRows.AddRange(ExportViewItem(eventDictionary, newid + "/COMPOSITE", catid, subViewItem));
                    }
                }
            }
            return dataRows;
        }

        /// <summary>
        /// Emits the outline when non-empty, then every equipment entry and learning objective with
        /// zero-based indices, as the Equipment and Objectives import cases expect.
        /// </summary>
        public static List<DataRow> Export(ScenarioInfo info)
        {
            List<DataRow> dataRows = new List<DataRow>();
            if (info.ShortDescription != null && !String.IsNullOrEmpty(info.ShortDescription.PrimitiveValue))
            {
                dataRows.Add(new DataRow(DataRowType.Outline, "0", info.ShortDescription.PrimitiveValue, "", DataRowType.Outline.ToString()));
            }
            if (info.EquipmentCheckList != null)
            {
                int i = 0;
                foreach (TranslatableStringType t in info.EquipmentCheckList.EquipmentNeededCol)
                {
                    dataRows.Add(new DataRow(DataRowType.Equipment, i.ToString() ?? "", t.PrimitiveValue, "", "Equipment " + i.ToString()));
                    i++;
                }
            }
            if (info.LearningObjectives != null)
            {
                int i = 0;
                foreach (TranslatableStringType t in info.LearningObjectives.LearningObjectiveCol)
                {
                    dataRows.Add(new DataRow(DataRowType.Objectives, i.ToString() ?? "", t.PrimitiveValue, "", "Objective " + i.ToString()));
                    i++;
                }
            }

            return dataRows;
        }


        /// <summary>
        /// Appends a kind tag to the path and exports the matching condition part; the tags are the
        /// ones the Condition import case maps back. The AND test stands alone, while OR through
        /// EVT form one else-if chain, so at most one of those is exported.
        /// </summary>
        public static List<DataRow> Export(Scenario scenarioBase, SimDesigner.ViewModels.LifeCycleViewModel phaseViewModel, string baseid, AnyConditionType cond)
        {
            List<DataRow> dataRows = new List<DataRow>();



            if (cond.AndCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/AND", cond.AndCondition));
            }
            if (cond.OrCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/OR", cond.OrCondition));
            }
            else if (cond.CompositeEventCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/COMP", cond.CompositeEventCondition));
            }
            else if (cond.DrugAmountCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/DRUG", cond.DrugAmountCondition));
            }
            else if (cond.DrugInfusionCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/INF", cond.DrugInfusionCondition));
            }
            else if (cond.EventCountCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/EVC", cond.EventCountCondition));
            }
            else if (cond.EventValueCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/EVV", cond.EventValueCondition));
            }
            else if (cond.EventValueSetCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/EVS", cond.EventValueSetCondition));
            }
            else if (cond.ExpressionCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/EXP", cond.ExpressionCondition));
            }
            else if (cond.ParamValueCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/PARAM", cond.ParamValueCondition));
            }
            else if (cond.TimeoutCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/TIME", cond.TimeoutCondition));
            }
            else if (cond.UserDefinedValueCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/UDV", cond.UserDefinedValueCondition));
            }
            else if (cond.EventCondition != null)
            {
                dataRows.AddRange(ExportCondition(scenarioBase, phaseViewModel, baseid + "/EVT", cond.EventCondition));
            }
            return dataRows;
        }
        /// <summary>
        /// Exports a condition's description and its non-empty comment responses. The comment index
        /// counts every entry, skipped empty ones included, so it stays the entry's position in
        /// CommentResponseCol, which the ConditionComment import case indexes directly. The
        /// trailing "/Comment" segment is required by that import case.
        /// </summary>
        public static List<DataRow> ExportCondition(Scenario scenarioBase, SimDesigner.ViewModels.LifeCycleViewModel phaseViewModel, string baseid, IConditionType cond)
        {
            List<DataRow> dataRows = new List<DataRow>();
            if (cond.Description != null && !String.IsNullOrEmpty(cond.Description.PrimitiveValue))
            {
                dataRows.Add(new DataRow(DataRowType.Condition, baseid, cond.Description.PrimitiveValue, "", "Condition description"));
            }
            if (cond.Response != null && cond.Response.Responses != null)
            {
                ResponsesType responses = cond.Response.Responses;
                if (responses.CommentResponses != null && responses.CommentResponses.CommentResponseCol != null && responses.CommentResponses.CommentResponseCol.Count > 0)
                {
                    int i = 0;
                    foreach (CommentResponseType comment in responses.CommentResponses.CommentResponseCol)
                    {
                        if (comment.Comment != null && !String.IsNullOrEmpty(comment.Comment.PrimitiveValue))
                        {
                            dataRows.Add(new DataRow(DataRowType.ConditionComment, baseid + "/Comment/" + i.ToString() + "/Comment", comment.Comment.PrimitiveValue, "", "Condition comment"));
                        }
                        i++;
                    }
                }
            }
            return dataRows;
        }

        /// <summary>
        /// State and StateInfo rows share baseid and differ only in their type prefix. For handler
        /// paths, the trigger text in response contexts comes from a ConditionViewModel over the
        /// element's first condition, so such elements are expected to have at least one condition.
        /// </summary>
        public static List<DataRow> Export(Scenario scenarioBase, SimDesigner.ViewModels.LifeCycleViewModel phaseViewModel, string baseid, ExecutionElementType executionElement, string stateName)
        {
            List<DataRow> dataRows = new List<DataRow>();
            if (executionElement.DisplayName != null && !String.IsNullOrEmpty(executionElement.DisplayName.PrimitiveValue))
            {
                dataRows.Add(new DataRow(DataRowType.State, baseid, executionElement.DisplayName.PrimitiveValue, "", "State name"));
            }
            if (executionElement.Description != null && !String.IsNullOrEmpty(executionElement.Description.PrimitiveValue))
            {
                dataRows.Add(new DataRow(DataRowType.StateInfo, baseid, executionElement.Description.PrimitiveValue, "", "State description"));
            }
            if (executionElement.EntryResponse != null)
            {
                string conditionTrigger = null;
                if (baseid.Contains("Auto"))
                {
                    ConditionViewModel model = new ConditionViewModel(scenarioBase, null, phaseViewModel.LifecycleIndex, executionElement.Conditions.ConditionCol[0], 1);
                    conditionTrigger = model.FullDescription;
                }
                dataRows.AddRange(Export(baseid + "/Entry", executionElement.EntryResponse.Responses, stateName, conditionTrigger));
            }
            if (executionElement.ExitResponse != null)
            {
                string conditionTrigger = null;
                if (baseid.Contains("Auto"))
                {
                    ConditionViewModel model = new ConditionViewModel(scenarioBase, null, phaseViewModel.LifecycleIndex, executionElement.Conditions.ConditionCol[0], 1);
                    conditionTrigger = model.FullDescription;
                }
                dataRows.AddRange(Export(baseid + "/Exit", executionElement.ExitResponse.Responses, stateName, conditionTrigger));
            }
            return dataRows;
        }
        /// <summary>
        /// Comment and instructor responses both become Log rows, told apart by the "Comment" or
        /// "Instructor" segment that FindResponse reads. The context names the state for frame
        /// paths and the trigger for handler paths. Responses with empty text are exported too.
        /// </summary>
        public static List<DataRow> Export(string idbase, ResponsesType resps, string stateName, string conditionTrigger)
        {
            List<DataRow> dataRows = new List<DataRow>();
            if (resps.CommentResponses != null)
            {
                int i = 0;
                foreach (CommentResponseType resp in resps.CommentResponses.CommentResponseCol)
                {
                    string context = idbase.Contains("/Frame/") ? "Comment in state "+stateName : "Comment when:" + conditionTrigger;
                    dataRows.Add(new DataRow(DataRowType.Log, idbase + "/Comment/" + i.ToString(), resp.Comment.PrimitiveValue, "", context));
                    i++;
                }
            }
            if (resps.InstructorFeedbackResponses != null)
            {
                int i = 0;
                foreach (InstructorFeedbackResponseType resp in resps.InstructorFeedbackResponses.InstructorFeedbackResponseCol)
                {
                    string context = idbase.Contains("/Frame/") ? "Instructor message in state " + stateName : "Instructor message when:" + conditionTrigger;
                    dataRows.Add(new DataRow(DataRowType.Log, idbase + "/Instructor/" + i.ToString(), resp.Feedback.PrimitiveValue, "", context));
                    i++;
                }
            }
            return dataRows;
        }
        #endregion
    
    }
}
