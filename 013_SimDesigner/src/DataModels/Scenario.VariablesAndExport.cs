/*
 * Extends the scenario wrapper with bookkeeping for variables, input dialogs and resource files.
 * The names of timer variables, user-defined variables and dialogs in use are gathered by walking
 * the wrapped scenario file's event views with helper searches, and deletions check these results
 * so that anything still referenced stays. Adding an input dialog also rebuilds its two linked
 * variables and raises change events. Export and import copy resource files between storage root
 * folders, taking file names either from an XPath search over a freshly serialized,
 * whitespace-stripped XML copy of the scenario or from a given list. Further helpers compute the
 * next storage ID and report whether any handler, media file, trend or vocal sound is left unused.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFileLib;
using static Zalrevel.ScenarioFileLib.Enumerations;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using System.IO;
using System.Linq;
using SimDesigner.Properties;
using System.Windows;
using UnifiedTools;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// Personal wrapper of a Zalrevel.ScenarioFileLib.ScenarioFile, which also keeps track of non-ScenarioFile-schema content
    /// </summary>
    public partial class Scenario
    {
		/// <summary>
		/// Names of timer variables referenced anywhere in the scenario: ids set by timer-variable
		/// responses plus timer ids awaited by timeout conditions, merged so each name appears
		/// once. Yields an empty sequence when there are no event views.
		/// </summary>
		public IEnumerable<string> TimerVariablesInUse
        {
            get
            {
                IEnumerable<string> lhs = Enumerable.Empty<string>();

                // Like the UDV and dialog lookups, EventViews is checked for null here.
                if (scenarioFile.EventViews != null)
                {
                // Each event view adds to the same accumulated sequence, so the result covers all
                // phases.
                scenarioFile.EventViews.ForEach(ev => {
						lhs = lhs.Union(Tools.FindResponsesInUse<TimerVariableResponseType>(ev, Tools.ResponseSelectTimerVariable).Select(r => r.Id));
						// Timeout conditions name their timer through TimerId, so a timer
						// referenced only by a condition still counts as in use.
						lhs = lhs.Union(Tools.FindConditionsInUse<TimeoutConditionType>(ev, Tools.ConditionSelectTimeout).Select(c => c.TimerId));
				});
                }

                return lhs;
            }
        }

        #region UDVs
        /// <summary>
        /// This event is triggered when we add or remove User Defined Variable(s)
        /// </summary>
        public event EventHandler<VariableDefinitionTypeEventArgs> UserDefinedVariablesChanged;

        /// <summary>
        /// Add a new UDV to the underlying Scenario-file, trigger UserDefinedVariablesChanged if succes
        /// </summary>
        /// <param name="v"></param>
        public void AddUserDefinedVariable(VariableDefinitionType v)
        {
            // Just in case this is a new Scenario or in an unknown state...
            if (scenarioFile.UserDefinedVariables == null)
            {
                // The collection is created on first use so the Add below always has a target.
                scenarioFile.UserDefinedVariables = new VariableDefinitionsType();
            }

            // Add variable
            scenarioFile.UserDefinedVariables.VariableDefinitionCol.Add(v);

            // Tell everybody, that can have an interest?
            if (UserDefinedVariablesChanged != null)
            {
                // Handlers receive the added variable in the event arguments. The add makes no
                // name check, so a second variable with an existing name is appended alongside it.
                UserDefinedVariablesChanged(this, new VariableDefinitionTypeEventArgs(v));
            }
        }

        /// <summary>
        /// Remove an existing UDV from the underlying Scenario-file, return true if succes
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        public bool DeleteUserDefinedVariable(VariableDefinitionType v)
        {
            // Just please...
            if (v == null)
            {
                // A null argument returns false without touching the scenario file.
                return false;
            }

            // Where is the UDV in use? - cancel deletion, if it is!
            if (this.UserDefinedVariablesInUse.Any(va => va.Equals(v.Name.PrimitiveValue)))
            {
                // A variable whose name is referenced by any event view is kept, and false is
                // returned.
                return false;
            }

            // The chain short-circuits: false when there is no collection or the variable is not
            // in it, otherwise the result of Remove.
            return scenarioFile.UserDefinedVariables != null &&
                scenarioFile.UserDefinedVariables.VariableDefinitionCol.Contains(v) &&
                scenarioFile.UserDefinedVariables.VariableDefinitionCol.Remove(v);
        }

        /// <summary>
        /// For accessing the list of UserDefinedVariables in the underlying ScenarioFile
        /// </summary>
        public List<VariableDefinitionType> UserDefinedVariables
        {
            // Returns a list sorted with UdvComparer, rebuilt only when it is stale, so repeated
            // reads do not re-sort.
            get
            {
                // The sorted cache is rebuilt when the count changes or when a variable is not in
                // the cache. A rename that keeps the count the same returns the old sort order.
                int nr = scenarioFile.UserDefinedVariables == null ? 0 : scenarioFile.UserDefinedVariables.VariableDefinitionCol.Count;
                bool stale = lastNrUdvs != nr;
                if (!stale && scenarioFile.UserDefinedVariables != null)
                {
                    // This catches swaps that leave the count unchanged. For example, removing A
                    // and adding C turns {A, B} into {B, C}: the count stays 2, but C is missing
                    // from the cache, so the cache is rebuilt.
                    foreach (VariableDefinitionType t in scenarioFile.UserDefinedVariables.VariableDefinitionCol)
                    {
                        if (!sortedUdvs.Contains(t))
                        {
                            stale = true;
                            break;
                        }
                    }
                }
                if (stale)
                {
                    // Storing the count lets the next read with no changes skip the rebuild.
                    lastNrUdvs = nr;
                    sortedUdvs.Clear();

                    if(scenarioFile.UserDefinedVariables != null)
                    {
                        foreach (VariableDefinitionType t in scenarioFile.UserDefinedVariables.VariableDefinitionCol)
						{
                        	sortedUdvs.Add(t);
						}
                        sortedUdvs.Sort(new UdvComparer());
                    }
                }

               	// The cached list itself is returned, not a copy. Adding to or removing from it
               	// changes the cache but not the scenario file, and the next rebuild replaces its
               	// contents in place.
               	return sortedUdvs;
            }
        }

        /// <summary>
        /// Enumerate the User-Defined Variables, which are in use
        /// </summary>
        public IEnumerable<string> UserDefinedVariablesInUse
        {
            get
            {
                IEnumerable<string> lhs = Enumerable.Empty<string>();

                if (scenarioFile.EventViews != null)
                {
                    // Check if any EventViews have conditions or responses using this UDV
                    foreach (EventViewType ev in scenarioFile.EventViews.EventViewCol)
                    {
                        // Union drops names that appear in several event views, so a variable used
                        // in three phases is listed once.
                        lhs = lhs.Union(Tools.FindUserDefinedVariablesInUse(ev));
                    }
                }

                return lhs.Distinct();
            }
        }

        /// <summary>
        /// Enumerate the User-Defined Variables, which are in use
        /// </summary>
        public IEnumerable<string> UserDefinedVariablesInUseInPhase(EventViewType phase)
        {
            // Only the given phase is searched, and a null phase gives an empty sequence.
            IEnumerable<string> lhs = Enumerable.Empty<string>();

            if (phase != null)
            {
                lhs = lhs.Union(Tools.FindUserDefinedVariablesInUse(phase));
            }

            return lhs.Distinct();
        }
        #endregion UDVs

        #region Operative/Interactive Window Definitions
        /// <summary>
        /// This event is triggered when we add or remove Operative/Interactive Window Definitions
        /// </summary>
        public event EventHandler<InputDialogTypeEventArgs> InputDialogsChanged;

        /// <summary>
        /// The dialog is appended first and its variables rebuilt second, so handlers of
        /// InputDialogsChanged already see the new Input_ and InputText_ variables.
        /// </summary>
        public void AddInputDialog(InputDialogType idt)
        {
            if (scenarioFile.InputDialogs == null)
            {
                scenarioFile.InputDialogs = new InputDialogsType();
            }
            scenarioFile.InputDialogs.InputDialogCol.Add(idt);

            // Recreate UDVs
            RecreateInputDialogUDVs(idt);

            // Tell everybody, that can have an interest?
            if (InputDialogsChanged != null)
            {
                InputDialogsChanged(this, new InputDialogTypeEventArgs(idt));
            }
        }

        /// <summary>
        /// Replaces the variables tied to a dialog. For a dialog named Vitals with buttons Yes and
        /// No, this gives an enum variable Input_Vitals with allowed values NOT SET, Yes and No and
        /// initial value NOT SET. When text input is on it also gives a string variable
        /// InputText_Vitals.
        /// </summary>
        public void RecreateInputDialogUDVs(InputDialogType idt)
        {
            // First Input_ + name
            string varName = "Input_" + idt.DialogName;
            // Reading UserDefinedVariables refreshes the sorted cache first. Removing from the
            // underlying collection does not change that cache, and the break ends the search
            // after the first match.
            foreach (VariableDefinitionType t in UserDefinedVariables)
            {
                if (t.Name.PrimitiveValue == varName)
                {
                    scenarioFile.UserDefinedVariables.VariableDefinitionCol.Remove(t);
                    break;
                }
            }

            // Create a fresh one
            VariableDefinitionType ud = new VariableDefinitionType();
            ud.Name.PrimitiveValue = varName;
            ud.Type = VariableTypeEnum.enum_;
            ud.AllowedValues = new AllowedValuesType();
            // NOT SET goes in first so the initial value is one of the enum's allowed values
            // before any button text is added.
            ud.InitialValue = "NOT SET";
            ud.AllowedValues.AllowedValueCol.Add(ud.InitialValue);
            // Button texts follow in their original order, so the allowed values match the
            // dialog's buttons.
            foreach (string b in idt.Buttons.TextCol)
            {
                ud.AllowedValues.AllowedValueCol.Add(b);
            }
            // This raises UserDefinedVariablesChanged with the fresh variable.
            AddUserDefinedVariable(ud);

            // And then InputText_ + name
            varName = "InputText_" + idt.DialogName;
            // This second read of UserDefinedVariables rebuilds the cache: the count is unchanged,
            // but the fresh Input_ variable is not in the cached list yet.
            foreach (VariableDefinitionType t in UserDefinedVariables)
            {
                if (t.Name.PrimitiveValue == varName)
                {
                    scenarioFile.UserDefinedVariables.VariableDefinitionCol.Remove(t);
                    break;
                }
            }
            // When text input is off, the old InputText_ variable stays removed and none takes its
            // place.
            if (idt.UseTextInput)
            {
                ud = new VariableDefinitionType();
                ud.Name.PrimitiveValue = varName;
                ud.Type = VariableTypeEnum.string_;
                AddUserDefinedVariable(ud);
            }
            else
            {
                if (UserDefinedVariablesChanged != null)
                {
                    // Null arguments mark a change with no single added variable, so handlers of
                    // this event must accept null arguments.
                    UserDefinedVariablesChanged(this, null);
                }
            }
        }

        public bool DeleteInputDialog(InputDialogType idt)
        {
            // Just please...
            if (idt == null || scenarioFile.InputDialogs == null || !scenarioFile.InputDialogs.InputDialogCol.Contains(idt))
            {
                // False for a null dialog, for a scenario with no dialogs, or for a dialog not in
                // the collection.
                return false;
            }

            // Where is the Input Dialog in use? - cancel deletion, if it is!
            if (this.InputDialogsInUse.Any(va => va.Equals(idt.DialogName)))
            {
                // A dialog referenced by any event view is kept, and so are its variables.
                return false;
            }

            // First delete Input_ + name
            string varName = "Input_" + idt.DialogName;
            // Each variable is removed only from the underlying collection. The sorted cache is
            // rebuilt on the next read, because the count has dropped.
            foreach (VariableDefinitionType t in UserDefinedVariables)
            {
                if (t.Name.PrimitiveValue == varName)
                {
                    scenarioFile.UserDefinedVariables.VariableDefinitionCol.Remove(t);
                    break;
                }
            }

            // And then InputText_ + name
            varName = "InputText_" + idt.DialogName;
            foreach (VariableDefinitionType t in UserDefinedVariables)
            {
                if (t.Name.PrimitiveValue == varName)
                {
                    scenarioFile.UserDefinedVariables.VariableDefinitionCol.Remove(t);
                    break;
                }
            }
            // One change event covers both removals and carries null arguments.
            if (UserDefinedVariablesChanged != null)
            {
                UserDefinedVariablesChanged(this, null);
            }

            bool ret = scenarioFile.InputDialogs.InputDialogCol.Remove(idt);
            if (scenarioFile.InputDialogs.InputDialogCol.Count == 0)
			{
				// Clearing the empty collection leaves no empty dialogs element in the file.
				// AddInputDialog creates the collection again when needed.
				scenarioFile.InputDialogs = null;
			}

			return ret;
		}

        /// <summary>
        /// Builds a new list on each read, so changes to the returned list do not reach the
        /// scenario file. Gives an empty list when there are no dialogs.
        /// </summary>
        public List<InputDialogType> InputDialogs
        {
            get
            {
                List<InputDialogType> idts = new List<InputDialogType>();
                if (scenarioFile.InputDialogs == null)
                    return idts;

                foreach (InputDialogType b in scenarioFile.InputDialogs.InputDialogCol)
                {
                    idts.Add(b);
                }
                return idts;
            }
        }

        /// <summary>
        /// Media file names of dialogs whose IsValidMediaFileName is true, each listed once.
        /// Dialogs without a valid media name add nothing.
        /// </summary>
        public IEnumerable<string> InputDialogMediasInUse
        {
            get
            {
                List<string> media = new List<string>();
                if (scenarioFile.InputDialogs == null)
                    return media;

                foreach (InputDialogType t in scenarioFile.InputDialogs.InputDialogCol)
                {
                    if (t.IsValidMediaFileName)
                    {
                        media.Add(t.MediaFileName);
                    }
                }

                return media.Distinct<string>();
            }
        }

        /// <summary>
        /// Enumerate the Input Dialogs in use
        /// </summary>
        public IEnumerable<string> InputDialogsInUse
        {
            // Dialog names referenced by responses in any event view. DeleteInputDialog uses this
            // list to keep referenced dialogs.
            get
            {
                IEnumerable<string> lhs = Enumerable.Empty<string>();

                if (scenarioFile.EventViews != null)
                {
                    // Check if any EventViews have responses using this input dialogue
                    foreach (EventViewType ev in scenarioFile.EventViews.EventViewCol)
                    {
                        lhs = lhs.Union(Tools.FindInputDialogsInUse(ev));
                    }
                }

                return lhs.Distinct();
            }
        }

        /// <summary>
        /// Enumerate the Input Dialogs in use in Phase
        /// </summary>
        public IEnumerable<string> InputDialogsInUseInPhase(EventViewType phase)
        {
            IEnumerable<string> lhs = Enumerable.Empty<string>();

            if (phase != null)
            {
                // Only the given phase is searched, and a null phase gives an empty sequence.
                lhs = Tools.FindInputDialogsInUse(phase);
            }

            return lhs.Distinct();
        }
        #endregion Operative/Interactive Window Definitions

        #region Export/Import from/to Scripting Utility

        /// <summary>
        /// Copy the files from sourceFolder to destinationFolder which maches the content of xPath.
        /// </summary>
        /// <returns>List of copied filenames</returns>
        private List<string> CopyFilesToZipFolder(
            string xPath,
            string attributeName,
            RootFolder sourceFolder,
            RootFolder destinationFolder,
            XDocument xroot = null)
        {
            // Export by XPath. For each selected element the file name is the element text, or,
            // when an attribute name is given, that attribute's value with the source folder's
            // extension added. Each name is copied into the destination folder and collected for
            // the caller.
            List<string> fileList = new List<string>();
            XDocument xDoc = null;

            // reuse this if we have it
            if (xroot == null)
            {
                // Without a supplied document the scenario is serialized and parsed again. Passing
                // one lets several calls share a single parse.
                xDoc = GetXRoot(scenarioFile.ToXml());
            }
            else
            {
                xDoc = xroot;
            }

            foreach (XNode xNode in xDoc.Nodes())
            {
                // Comment nodes at document level are skipped, and the XPath search runs from
                // every other top-level node.
                if (xNode == null || xNode.NodeType == System.Xml.XmlNodeType.Comment)
                {
                    continue;
                }

                IEnumerable<XElement> list = xNode.XPathSelectElements(xPath);
                if (list != null)
                {
                    foreach (XElement xele in list)
                    {
                        if (xele != null)
                        {
                            string fileName = "";
                            if (string.IsNullOrEmpty(attributeName))
                            {
                                // Element text is used exactly as written, with no extension
                                // added.
                                fileName = xele.Value;
                            }
                            else
                            {
                                XAttribute attrib = xele.Attribute(attributeName);
                                if (attrib != null)
                                {
                                    fileName = attrib.Value;
                                    // The known extension for an empty name serves as the suffix
                                    // test. A name that already ends with it, or with .cy8, is
                                    // kept unchanged. Any other name, for example clip, gets the
                                    // extension added.
                                    if (!fileName.EndsWith(".cy8") && !fileName.EndsWith(Storage.AddKnownExtensionFromRootFolder("", sourceFolder)))
                                    {
                                        fileName = Storage.AddKnownExtensionFromRootFolder(fileName, sourceFolder);
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(fileName))
                            {
                                // The copy's result is not checked, so the name is listed even if
                                // the copy fails.
                                Storage.CopyToFolder(
                                    fileName, 
                                    sourceFolder, destinationFolder, "", Storage.GetRelativePath(sourceFolder));

                                // Names are not deduplicated, so a file referenced by two elements
                                // is copied and listed twice.
                                fileList.Add(fileName);
                            }
                        }
                    }
                }
            }

            return fileList;
        }

        /// <summary>
        /// Copy the given files from sourceFolder to destinationFolder.
        /// </summary>
        /// <returns>List of copied filenames</returns>
        private List<string> CopyFilesToZipFolder(
            IEnumerable<string> usedFiles,
            RootFolder sourceFolder,
            RootFolder destinationFolder)
        {
            // Export from a given list. Null or empty entries are skipped, and the same extension
            // rule as the XPath overload applies.
            List<string> fileList = new List<string>();

            foreach (string item in usedFiles)
            {
                if (string.IsNullOrEmpty(item))
                {
                    continue;
                }

                string fileName = item;
                if (!fileName.EndsWith(".cy8") && !fileName.EndsWith(Storage.AddKnownExtensionFromRootFolder("", sourceFolder)))
                {
                    fileName = Storage.AddKnownExtensionFromRootFolder(fileName, sourceFolder);
                }

                if (!string.IsNullOrEmpty(fileName))
                {
                    Storage.CopyToFolder(
                        fileName,
                        sourceFolder, destinationFolder, "", Storage.GetRelativePath(sourceFolder));
                    // Names are listed in input order, duplicates included.
                    fileList.Add(fileName);
                }
            }
            return fileList;
        }

        /// <summary>
        /// Copy the files from sourceFolder to destinationFolder which maches the content of xPath.
        /// </summary>
        /// <returns>If all of the files did not exists in destinationFolder</returns>
        internal bool CopyFilesFromZipFolder(
            string xPath,
            string attributeName,
            RootFolder destinationFolder,
            RootFolder sourceFolder = RootFolder.Scenario,
            XDocument xroot = null,
            Action<string> foreachAction = null,
            Action<string> foreachNonUsedAction = null)
        {
            // Import by XPath. The result starts true and becomes false once any file to be copied
            // already exists in the destination root. Existing files are overwritten only when the
            // source is the Scenario root folder, which is the default.
            bool ret = true;
            bool overwrite = sourceFolder == RootFolder.Scenario;
            XDocument xDoc = null;
            List<string> copiedFiles = new List<string>();

            // reuse this if we have it
            if (xroot == null)
            {
                xDoc = GetXRoot(scenarioFile.ToXml());
            }
            else
            {
                xDoc = xroot;
            }

            foreach (XNode xNode in xDoc.Nodes())
            {
                if (xNode == null || xNode.NodeType == System.Xml.XmlNodeType.Comment)
                {
                    continue;
                }

                IEnumerable<XElement> list = xNode.XPathSelectElements(xPath);
                if (list != null)
                {
                    foreach (XElement xele in list)
                    {
                        if (xele != null)
                        {
                            string fileName = "";
                            if (string.IsNullOrEmpty(attributeName))
                            {
                                fileName = xele.Value;
                            }
                            else
                            {
                                XAttribute attrib = xele.Attribute(attributeName);
                                // Unlike the export path, an empty attribute value is skipped
                                // here.
                                if (attrib != null && !string.IsNullOrEmpty(attrib.Value))
                                {
                                    fileName = attrib.Value;
                                    if (!fileName.EndsWith(".cy8") && !fileName.EndsWith(Storage.AddKnownExtensionFromRootFolder("", destinationFolder)))
                                    {
                                        fileName = Storage.AddKnownExtensionFromRootFolder(fileName, destinationFolder);
                                    }
                                    // Probes the source for the name: first under the
                                    // destination's relative path, then at the source root. If it
                                    // is in neither place, the same name with .cy8 added is tried
                                    // in both places. For example, clip.ext missing but
                                    // clip.ext.cy8 present selects clip.ext.cy8.
                                    if (!Storage.FileExist(fileName, sourceFolder, Storage.GetRelativePath(destinationFolder)))
                                    {
										if (!Storage.FileExist(fileName, sourceFolder, "")) {
											if(Storage.FileExist(fileName+".cy8", sourceFolder, Storage.GetRelativePath(destinationFolder)) || Storage.FileExist(fileName+".cy8", sourceFolder, "")) {
												fileName+=".cy8";
											}
										}
                                    }
                                }
                            }

                            if (!string.IsNullOrEmpty(fileName))
                            {
                                // Existence is checked at the destination root only.
                                bool exist = Storage.FileExist(fileName, destinationFolder, "");
                                // copiedFiles makes each name count once, even when several
                                // elements reference it.
                                if (!copiedFiles.Contains(fileName))
                                {
                                    if (exist && ret)
                                    {
                                        ret = false;
                                    }

                                    // A missing file is always copied. An existing one is replaced
                                    // only in overwrite mode.
                                    if (!exist || overwrite)
                                    {
                                        // The copy first reads from the source subfolder named by
                                        // the destination's relative path. If that fails it
                                        // retries from the source root.
                                        if (!Storage.CopyToFolder(
                                            fileName,
                                            sourceFolder,
                                            destinationFolder,
                                            Storage.GetRelativePath(destinationFolder), ""))
                                        {
                                            Storage.CopyToFolder(
                                            fileName,
                                            sourceFolder,
                                            destinationFolder, "", "");
                                        }

                                    }

                                    // The name is recorded whether or not a copy was attempted,
                                    // so it does not come up again below as "non-used".
                                    copiedFiles.Add(fileName);

                                    // The callback runs once per distinct name, whether or not a
                                    // copy was made.
                                    if (foreachAction != null)
                                    {
                                        foreachAction(fileName);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // When a callback for unused files is given, every file under the matching source
            // subfolder whose name was not handled above is also copied, and the callback receives
            // each one.
            if (foreachNonUsedAction != null)
            {
                string folderPath = Storage.GetFolderPath("", sourceFolder);
                folderPath = Path.Combine(folderPath, Storage.GetRelativePath(destinationFolder));
                string[] files = Storage.GetFileNamesRecursive("*.*", folderPath);
                if (files != null)
                {
                    foreach (string file in files)
                    {
                        // Files are matched by bare name, so two files with the same name in
                        // different subfolders count once.
                        string justName = Path.GetFileName(file);
                        if (!copiedFiles.Contains(justName))
                        {
                            string dest = Path.Combine(
                                Storage.GetFolderPath("", destinationFolder),
                                Path.GetFileName(file));
                            // A file already at the destination root makes the result false, as in
                            // the first pass.
                            if (File.Exists(dest))
                            {
                                ret = false;
                            }

                            if (!File.Exists(dest) || overwrite)
                            {
                                Storage.CopyToFolder(
                                    Path.GetFileName(file),
                                    sourceFolder,
                                    destinationFolder,
                                    Storage.GetRelativePath(destinationFolder), "");
                            }

                            copiedFiles.Add(justName);
                            foreachNonUsedAction(justName);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Copy the files defined in fileList from sourceFolder to destinationFolder.
        /// </summary>
        /// <returns>If all of the files did not exists in destinationFolder</returns>
        internal bool CopyFilesFromZipFolder(
            IEnumerable<string> fileList,
            RootFolder destinationFolder,
            RootFolder sourceFolder = RootFolder.Scenario,
            Action<string> foreachAction = null,
            Action<string> foreachNonUsedAction = null)
        {
            // Import from a list. It works like the XPath overload, but the names come from
            // fileList. Entries must be non-null, because EndsWith is called on each one before
            // any other check.
            bool ret = true;
            bool overwrite = sourceFolder == RootFolder.Scenario;
            List<string> copiedFiles = new List<string>();

            foreach (string oFileName in fileList)
            {
                string fileName = oFileName;
                if (!fileName.EndsWith(".cy8") && !fileName.EndsWith(Storage.AddKnownExtensionFromRootFolder("", destinationFolder)))
                {
                    fileName = Storage.AddKnownExtensionFromRootFolder(fileName, destinationFolder);
                }
                // Same probing order as the XPath overload: the destination's relative path inside
                // the source, then the source root, then both again with .cy8 added.
                if (!Storage.FileExist(fileName, sourceFolder, Storage.GetRelativePath(destinationFolder)))
                {
					if (!Storage.FileExist(fileName, sourceFolder, "")) {
						if(Storage.FileExist(fileName+".cy8", sourceFolder, Storage.GetRelativePath(destinationFolder)) || Storage.FileExist(fileName+".cy8", sourceFolder, "")) {
							fileName+=".cy8";
						}
					}
				}
				if (!string.IsNullOrEmpty(fileName))
				{
                    bool exist = Storage.FileExist(fileName, destinationFolder, "");
                    // Repeated names in fileList are handled only on their first occurrence.
                    if (!copiedFiles.Contains(fileName))
                    {
                        if (exist && ret)
                        {
                            ret = false;
                        }

                        if (!exist || overwrite)
                        {
                            // If the copy from the relative subfolder fails, it is retried from
                            // the source root.
                            if (!Storage.CopyToFolder(
                                fileName,
                                sourceFolder,
                                destinationFolder,
                                Storage.GetRelativePath(destinationFolder),
                                 ""))
                            {
                                Storage.CopyToFolder(
                                fileName,
                                sourceFolder,
                                destinationFolder,
                                "", "");
                            }
                        }
                        copiedFiles.Add(fileName);

                        if (foreachAction != null)
                        {
                            foreachAction(fileName);
                        }
                    }
            }
			}

			// Same sweep for unused files as the XPath overload. It runs only when a callback for
			// unused files is supplied.
			if (foreachNonUsedAction != null)
			{
				string folderPath = Storage.GetFolderPath("", sourceFolder);
				folderPath = Path.Combine(folderPath, Storage.GetRelativePath(destinationFolder));
				string[] files = Storage.GetFileNamesRecursive("*.*", folderPath);
				if (files != null)
				{
					foreach (string file in files)
					{
						string justName = Path.GetFileName(file);
						if (!copiedFiles.Contains(justName))
						{
							string dest = Path.Combine(
								Storage.GetFolderPath("", destinationFolder),
								Path.GetFileName(file));
							if (File.Exists(dest))
							{
								ret = false;
							}

							if (!File.Exists(dest) || overwrite)
							{
								Storage.CopyToFolder(
									Path.GetFileName(file),
									sourceFolder,
									destinationFolder,
									Storage.GetRelativePath(destinationFolder), "");
							}

							copiedFiles.Add(justName);
							foreachNonUsedAction(justName);
						}
					}
				}
			}
			return ret;
        }
        #endregion

        /// <summary>
        /// A fresh context on each access. It writes default element values and leaves out type
        /// attributes.
        /// </summary>
        private static SerializationContext DefaultSerializationContext =>
            new SerializationContext
            {
                WriteDefaultElementValues = true,
                WriteTypeAttribute = false
            };

        /// <summary>
        /// Serializes to a UTF-8 stream without indentation and with LF line endings, using the
        /// default context.
        /// </summary>
        private static Stream ToXmlStream(XmlObjectBase o) =>
            o.ToXmlStream(true,
                            Formatting.None,
                            System.Text.Encoding.UTF8,
                            EOLType.LF,
                            DefaultSerializationContext);

        /// <summary>
        /// The same settings as the stream form, but the result is a string.
        /// </summary>
        private static string ToXml(XmlObjectBase o) =>
            o.ToXml(true,
                        Formatting.None,
                        EOLType.LF,
                        DefaultSerializationContext);

        /// <summary>
        /// Removes every CR, LF and tab character, including those inside text and attribute
        /// values: a value "a&lt;tab&gt;b" becomes "ab". The text is then re-encoded as UTF-8 and
        /// loaded with line information kept.
        /// </summary>
        internal XDocument GetXRoot(string rawXML)
        {
            //remove \r\n\t
            string xml = rawXML.Replace("\r", "").Replace("\n", "").Replace("\t", "");
            // parse again
            return XDocument.Load(
                XmlReader.Create(
                    new MemoryStream(System.Text.Encoding.UTF8.GetBytes(xml)),
                    new XmlReaderSettings()),
                LoadOptions.SetLineInfo);
        }

        /// <summary>
        /// Returns one more than the largest StorageId attribute found on any ExecutionElement. The
        /// attribute name is matched case-insensitively. For IDs 3, 7 and x, x parses as 0, the
        /// maximum is 7, and the result is 8. With no IDs the result is 1. Throws when there is no
        /// scenario file.
        /// </summary>
        internal uint GetNextStorageID()
        {
            if (scenarioFile != null)
            {
                uint uid = 0;
                XDocument xDoc = GetXRoot(scenarioFile.ToXml());

                foreach (XNode xNode in xDoc.Nodes())
                {
                    if (xNode == null || xNode.NodeType == System.Xml.XmlNodeType.Comment)
                    {
                        continue;
                    }

                    IEnumerable<XElement> list = xNode.XPathSelectElements("//ExecutionElement");
                    if (list != null)
                    {
                        foreach (XElement xele in list)
                        {
                            if (xele != null)
                            {
                                IEnumerable<XAttribute> xatts = xele.Attributes();
                                if (xatts.Count() > 0)
                                {
                                    foreach (XAttribute xatt in xatts)
                                    {
                                        if (xatt.Name.LocalName.ToLowerInvariant() == "StorageId".ToLowerInvariant())
                                        {
                                            uint t = 0;
                                            // A value that fails to parse leaves t at 0, so it
                                            // cannot raise the maximum.
                                            uint.TryParse(xatt.Value, out t);
                                            if (uid < t)
                                            {
                                                uid = t;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                return uid + 1;
            }

            throw(new Exception("ScenarioFile Must be present!"));
        }

        #region Unused Resources

        /// <summary>
        /// The setter returns early when the value is unchanged, and it raises no event.
        /// </summary>
        public bool IncludeUnusedResources
        {
            get
            {
                return includeUnusedResources;
            }
            set
            {
                if (includeUnusedResources == value)
                {
                    return;
                }
                includeUnusedResources = value;
            }
        }

        /// <summary>
        /// Does this scenario have anything not being actively used?
        /// </summary>
        public bool HasUnusedResources()
        {
            // Each check uses ||, so later checks are skipped once an earlier one finds something
            // unused.
            bool hasUnused = false;

            // Handlers have a parent tree-structure, that may be unused
            hasUnused = hasUnused || this.HasUnusedHandlers();

            // Other resources are unused, but still listed
            hasUnused = hasUnused || this.HasUnusedMediaFiles();
            hasUnused = hasUnused || this.HasUnusedTrends();
            hasUnused = hasUnused || this.HasUnusedVocalSounds();

            return hasUnused;
        }

        private bool HasUnusedHandlers()
        {
            // A handler counts as used when any handler in use has the same name, so two handlers
            // sharing a name are both counted as used.
            IEnumerable<HandlerType> usedHandlers = this.Handlers
                    .Where(x => this.HandlersInUse
                        .Any(y => y.Name == x.Name));

            return (this.Handlers.Count() > usedHandlers.Count());
        }

        private bool HasUnusedMediaFiles()
        {
            // A media file counts as used when media responses, input dialogs or event media name
            // it.
            IEnumerable<MediaResponseType> usedMediafiles = this.MediaFiles
                    .Where(x => this.MediaFilesInUse
                        .Any(y => y.FileName == x.FileName));

            IEnumerable<MediaResponseType> usedMediafilesInputDialogs = this.MediaFiles
                    .Where(x => this.InputDialogMediasInUse
                        .Any(y => y == x.FileName));

            IEnumerable<MediaResponseType> usedMediafilesEvents = this.MediaFiles
                    .Where(x => this.EventMediasInUse
                        .Any(y => y == x.FileName));

            // Distinct merges files found by more than one source. For example, if A is used by a
            // response and a dialog, B by an event, and C by nothing, the used list A, A, B
            // becomes A, B. Since 2 is less than 3, the method reports unused media.
            IEnumerable<MediaResponseType> usedMediafilesAll = usedMediafiles
                .Concat(usedMediafilesInputDialogs.Concat(usedMediafilesEvents))
                .Distinct();

            return (this.MediaFiles.Count() > usedMediafilesAll.Count());
        }

        private bool HasUnusedTrends()
        {
            // Trends are matched by file name against the trends in use.
            IEnumerable<TrendType> usedTrends = this.Trends
                    .Where(x => this.TrendsInUse
                        .Any(y => y.FileName == x.FileName));

            return (this.Trends.Count() > usedTrends.Count());
        }

        private bool HasUnusedVocalSounds()
        {
            // For the NewbornSpecial manikin, vocal sounds are never reported as unused.
            if (ManikinName == ManikinNameEnum.NewbornSpecial)
            {
                return false;
            }

            // Only counts are compared. For example, 5 vocal sound names with 3 in use reports
            // unused sounds.
            return (this.VocalSoundNames.Count() > this.VocalSoundsInUse.Count());
        }

        #endregion

    }
}
