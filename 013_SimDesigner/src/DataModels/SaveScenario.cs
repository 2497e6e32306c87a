/*
 * Saves an edited scenario as a zipped file in one of three ways: to its known path, to a path
 * picked in a save dialog, or to a path the caller passes. The two callback-based entry points
 * first run a minimum executor version check, which may ask the user through a dialog; only after
 * that does it run the raw save it was given as a callback, and the save result reaches the caller
 * through that callback. Each raw save writes the scenario into the scenario root folder and then
 * zips that folder into the target stream. A small comparer orders variable definitions by name.
 */
using Zalrevel.ManikinCapabilitiesLib;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using SimDesigner.Properties;
using SimDesigner.Resources;
using SimDesigner.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using UnifiedTools;

namespace SimDesigner.DataModels
{
    public static class SaveScenario
    {
        #region Question boxes

        /// <summary>
        /// Returns the user's answer from the common message box as a boolean.
        /// </summary>
        public static bool YesNoMessageBox(string title, string message) => CommonDialogsLib.CommonMessageBox.Show(title, message);

        static bool CheckAvailableStorage()
        {
            return true;
        }

        /// <summary>
        /// Computes the lowest executor version the scenario needs and compares it with the stored
        /// one. If the new value is higher, or is zero, a dialog lists the detected
        /// incompatibilities. Only a Yes answer stores the new version and runs okAction; with any
        /// other answer nothing runs, so callers of Save and SaveAs get no callback. Otherwise
        /// okAction runs at once, after the stored version is lowered if needed. Example: stored 5
        /// and computed 7 opens the dialog; stored 7 and computed 5 sets the stored version to 5
        /// and saves.
        /// </summary>
        static void CheckMinimumExecutorVersion(Scenario scenario, Action<Scenario> okAction)
        {
            // Hidden default entries are adjusted before the version is computed, so the
            // computation sees the adjusted XML.
            scenario.AdjustHiddenDefaultXMLEntries();

            List<KeyValuePair<UInt32, string>> newDetectedIncompatibilities;
            bool deprecatedFeatureDetected;
            var currentMinExecutorVersion = scenario.ScenarioInfo.MinimumExecuterVersion;
            var newVersion = ScenarioExecuterVersion.GetMinimumExecutorVersion(scenario, out newDetectedIncompatibilities, out deprecatedFeatureDetected);
            // Zero is handled as an invalid result, and it also leads to the dialog.
            if ((newVersion > currentMinExecutorVersion) || (newVersion == 0))
            {
                StringBuilder details = new StringBuilder();
                // These flags record whether a fast-forward or a custom category icon
                // incompatibility is in the list; either one selects a dedicated question text.
                bool ffdet = false;
                bool ccidet = false;
                foreach (var detereced_incompat in newDetectedIncompatibilities)
                {
                    if (detereced_incompat.Value == SimDesigner.Resources.Application.ScenarioExecuterVersion_FastForward)
                        ffdet = true;
                    if (detereced_incompat.Value == SimDesigner.Resources.Application.ScenarioExecuterVersion_CustomCategoryIcon)
                        ccidet = true;
                    details.AppendLine(detereced_incompat.Value);
                }

                // The question is chosen in this order: zero first, then the two feature flags,
                // then the version-specific texts for 3 through 15, then the deprecated-feature
                // text. If none matches, the generic question stays. Example: newVersion 9 with
                // fast-forward detected gets the feature text, not the version 9 text.
                string question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestion);
                if (newVersion == 0)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionInvalid);
                else if (ffdet || ccidet)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_OnlyTELRAVIOFeatureCompatibilityMesageQuestion);
                else if (newVersion == 3)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer3);
                else if (newVersion == 4)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer4);
                else if (newVersion == 5)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer5);
                else if (newVersion == 6)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer6);
                else if (newVersion == 7)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer7);
                else if (newVersion == 8)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer8);
                else if (newVersion == 9)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer9);
                else if (newVersion == 10)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer10);
                else if (newVersion == 11)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer11);
                else if (newVersion == 12)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer12);
                else if (newVersion == 13)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer13);
                else if (newVersion == 14)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer14);
                else if (newVersion == 15)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVer15);
                else if (deprecatedFeatureDetected)
                    question = Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageQuestionVerDeprecatedFeatures);

                DetailedMessageViewModel dialog = new DetailedMessageViewModel(SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageTitle, //title
                                                                        question, //message
                                                                        SimDesigner.Resources.Application.ScenarioExecuterVersion_CompatibilityMessageDetailsTitle, //details'title
                                                                        details.ToString()); //details

                // The save continues only from inside this handler, after the user closes the
                // dialog.
                dialog.Closed = (sender, result) =>
                {
                    if (result == DetailedMessageResult.Yes)
                    {
                        scenario.ScenarioInfo.MinimumExecuterVersion = newVersion;
                        okAction(scenario);
                    }
                };

                Globals.WindowManager.ShowDialog(dialog);
            }
            else
            {
                if (newVersion < currentMinExecutorVersion)
                    scenario.ScenarioInfo.MinimumExecuterVersion = newVersion;
                okAction(scenario);
            }
        }

        /// <summary>
        /// Lets the user choose a target file, then writes and zips the scenario into it.
        /// Cancelling the dialog returns false. Any exception is reported and returns false.
        /// Otherwise it returns true once the stream block ends; the zip result only decides
        /// whether the stream is flushed and closed early.
        /// </summary>
        static bool RawSaveAs(Scenario scenario)
        {
            CustomSaveFileDialog sfd;
            // Theme mode selects the theme file location, and any other mode selects the scenario
            // location; this sets the dialog's file type.
            FileLocationEnum _application = Globals.Shell.IsTheme ? FileLocationEnum.Theme : FileLocationEnum.Scenario;
            // Standardized-patient and task-trainer scenarios pass a fixed manikin to the dialog
            // instead of the scenario's own manikin name.
            if (scenario.ScenarioType == ScenarioTypeEnum.StandardizedPatient)
                sfd = new CustomSaveFileDialog(scenario.ScenarioName, _application, ManikinNameEnum.Themiss);
            else if (scenario.ScenarioType == ScenarioTypeEnum.TaskTrainer)
                sfd = new CustomSaveFileDialog(scenario.ScenarioName, _application, ManikinNameEnum.GBInjection);
            else
                sfd = new CustomSaveFileDialog(scenario.ScenarioName, _application, scenario.ManikinName);

            try
            {
                if (sfd.ShowDialog() == true)
                {
                    // This question comes after the user confirms the dialog, so a cancelled save
                    // asks nothing.
                    AskIncludeUnusedResources(scenario);

                    // The scenario is first written into the scenario root folder, and ZipScenario
                    // then packs that folder into the chosen file.
                    scenario.SaveScenario(RootFolder.Scenario);
                    try
                    {
                        using (Stream szd = sfd.OpenFile())
                        {
                            if (Storage.ZipScenario(szd, RootFolder.Scenario, scenario.SimstoreScenario) == Result.Ok)
                            {
                                szd.Flush();
                                szd.Close();
                            }
                            // Once zipping returns without throwing, the scenario remembers the
                            // chosen directory and file name. Later plain saves then take
                            // RawSave's direct path instead of opening the dialog again.
                            scenario.ScenarioFilePath = sfd.SafeDirectory;
                            scenario.ScenarioName = Path.GetFileNameWithoutExtension(sfd.SafeFileName);
                            Globals.Shell.ScenarioSettingsChanged();
                        }
                    }
                    catch (UnauthorizedAccessException exc)
                    {
                        // Access denial while opening the file is reported here; the outer
                        // handlers report other failures the same way.
                        Tools.ReportApplicationException(new ApplicationException(exc.Message));
                        return false;
                    }
                    return true;
                }
            }
            catch (IOException exc)
            {
                Tools.ReportApplicationException(new ApplicationException(exc.Message));
                return false;
            }
            catch(Exception ex)
            {
                Tools.ReportApplicationException(new ApplicationException(ex.Message));
                return false;
            }
            return false;
        }
        static void AskIncludeUnusedResources(Scenario scenario)
        {
            // The default is to include unused resources. Only a scenario that has unused
            // resources can change it: automatic conversion sets it to false without asking, and
            // otherwise the user's Yes/No answer decides.
            scenario.IncludeUnusedResources = true;
            if (scenario.HasUnusedResources())
            {
                if (Globals.Shell.AutoConversion)
                {
                    scenario.IncludeUnusedResources = false;
                    return;
                }
                scenario.IncludeUnusedResources = YesNoMessageBox(SimDesigner.Resources.Application.AskIncludeUnusedResources_Title, Localization.PatchScenarioToTheme(SimDesigner.Resources.Application.AskIncludeUnusedResources_Message));
            }
        }

        /// <summary>
        /// Overwrites the file built from ScenarioFilePath, ScenarioName and the default suffix. A
        /// scenario without a path falls back to the dialog-based RawSaveAs. Failures show a
        /// message box and return false.
        /// </summary>
        static bool RawSave(Scenario scenario)
        {
            // In case we have save as off the scenario
            if (string.IsNullOrWhiteSpace(scenario.ScenarioFilePath))
                return RawSaveAs(scenario);

            // Declared outside the try block so the catch messages can name the path; it is still
            // null if the failure happens before the path is built.
            string SavePath = null;
            try
            {
                AskIncludeUnusedResources(scenario);

                scenario.SaveScenario(RootFolder.Scenario);
                // Example: path "Scenarios" and name "Case1" give "Scenarios", the separator,
                // "Case1" and the theme or scenario suffix.
                SavePath = scenario.ScenarioFilePath + Path.DirectorySeparatorChar + scenario.ScenarioName +
                    FileLocationFilter.GetDefaultSuffix(Globals.Shell.IsTheme ? FileLocationEnum.Theme : FileLocationEnum.Scenario, true);
                
                // FileMode.Create truncates an existing file or creates a new one.
                using (Stream szd = new FileStream(SavePath, FileMode.Create, FileAccess.Write))
                {
                    if (Storage.ZipScenario(szd, RootFolder.Scenario, scenario.SimstoreScenario) == Result.Ok)
                    {
                        szd.Flush();
                        szd.Close();
                    }
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // Access denial and IO errors get their own messages showing the path; any other
                // exception shows its own message text.
                Globals.MessageBox(string.Format(Resources.Application.Scenario_AccessDenied_1, SavePath), MessageBoxButton.OK);
                return false;
            }
            catch (IOException)
            {
                Globals.MessageBox(string.Format(Resources.Application.Scenario_UsedByAnotherProcess_1, SavePath), MessageBoxButton.OK);
                return false;
            }
            catch (Exception exc)
            {
                Globals.MessageBox(exc.Message, MessageBoxButton.OK);
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Public entry point that runs the version check and then the dialog-based save, passing
        /// the result to okAction; okAction is not called if the user declines the version dialog.
        /// </summary>
        public static void SaveAs(Scenario scenario, Action<bool> okAction)
        {
            CheckMinimumExecutorVersion(scenario, (s) => { var result = RawSaveAs(s); okAction(result); });
        }

        /// <summary>
        /// Same flow as SaveAs, except that it saves to the remembered path, or falls back to the
        /// dialog when no path is known yet.
        /// </summary>
        public static void Save(Scenario scenario, Action<bool> okAction)
        {
            CheckMinimumExecutorVersion(scenario, (s) => { var result = RawSave(s); okAction(result); });
        }

        /// <summary>
        /// Synchronous save to a path given by the caller. It runs no version check, and the
        /// unused-resources question is its only prompt. Every exception returns false without any
        /// message, so the caller has to handle the failure.
        /// </summary>
        public static bool Save(Scenario scenario, string saveScenarioAs)
        {
            try
            {
                AskIncludeUnusedResources(scenario);

                scenario.SaveScenario(RootFolder.Scenario);
                using (Stream szd = new FileStream(saveScenarioAs, FileMode.Create, FileAccess.Write))
                {
                    if (Storage.ZipScenario(szd, RootFolder.Scenario, scenario.SimstoreScenario) == Result.Ok)
                    {
                        szd.Flush();
                        szd.Close();
                    }
                }
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
    /// <summary>
    /// Orders variable definitions by the primitive value of their Name; equal names compare as
    /// zero.
    /// </summary>
    public class UdvComparer : IComparer<VariableDefinitionType>
    {
        public int Compare(VariableDefinitionType x, VariableDefinitionType y)
        {
            // String.Compare without options uses a culture-sensitive comparison of the current
            // culture, and a null string sorts before any other string.
            return String.Compare(x.Name.PrimitiveValue, y.Name.PrimitiveValue);
        }
    }
}
