using Caliburn.Micro;
using FeatureServices;
using static Zalrevel.ManikinCapabilitiesLib.Enumerations;
using Zalrevel.ScenarioFileLib;
using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using Application = SimDesigner.Resources.Application;

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Class that manipulate the scenario to be compatible with a manikin
    /// </summary>
    public class ManikinManager : PropertyChangedBase
    {
        private readonly Scenario scenario;
        private Window compatibilityWindow;

        /// <summary>
        /// Manikin manager class for the scenario
        /// </summary>
        /// <param name="scenario"></param>
        public ManikinManager(Scenario scenario)
        {
            this.scenario = scenario;
        }

        /// <summary>
        /// Gets all available simulators
        /// </summary>
        /// <returns>A list og all simulators</returns>
        public List<ManikinNameEnum> GetAllSimulators()
        {
            var manikinNames = Tools.GetNames<ManikinNameEnum>(); // list must be sync'ed with the enumeration of manikin types
            // This manikin is left out of the selectable list because the compatibility converter
            // does not support it.
            manikinNames.Remove(ManikinNameEnum.VST_SimBaby_LIS); // this special manikin is excluded because manikin compatibility converter is not supported in this case

            return manikinNames;
        }

        /// <summary>
        /// Checks if the scenario file with the passed manikin name
        /// </summary>
        /// <param name="platform"></param>
        /// <param name="newManikinName"></param>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool CheckCompatibility(PlatformNameEnum platform, ManikinNameEnum newManikinName, out string message)
        {
            ManikinConverter manikinConverter = new ManikinConverter(scenario);
            if (!manikinConverter.IsCompatibleWith(platform, newManikinName))
            {
                string genMessage = manikinConverter.Evaluation.GetMessages();

                message = string.Format(Application.ManikinConverter_ConvertToManikinType_1_RequiresTheseFixes, Localization.TranslateEnum(newManikinName)) + "\n" + genMessage;
                return false;
            }
            message = string.Format(Application.ManikinConverter_ScenarioContentsIsCompatibleWithManikinType_1, Localization.TranslateEnum(newManikinName));

            if (manikinConverter.ContainsOptionalStuff)
            {
                message += Application.ManikinConverter_ScenarioContentsIsCompatibleButOptionalsExist + "\n" + manikinConverter.Evaluation.GetMessages();
            }

            return true;
        }

        /// <summary>
        /// Checks the compatibility of the loaded scenario for each manikin type and displays the result
        /// </summary>
        public void CheckCurrentCompatibility()
        {
            List<string> messages = new List<string>();
            List<ManikinNameEnum> manikinEnumValues = Tools.GetNames<ManikinNameEnum>();
            manikinEnumValues.Remove(scenario.ManikinName);
            manikinEnumValues.Remove(ManikinNameEnum.Simone);
            manikinEnumValues.Remove(ManikinNameEnum.SimBaby_WS);
            manikinEnumValues.Remove(ManikinNameEnum.IO_SimBaby);

            if (!FeaturesManager.IsEnabled(AppFeature.LittleAnneCompatibilityCheckEnabled))
            {
                manikinEnumValues.Remove(ManikinNameEnum.LittleANNE);
            }

            // The current manikin is first removed and then inserted at the front, so it is listed
            // first and only once. Manikins that the capabilities model lacks are skipped below.
            manikinEnumValues.Insert(0, scenario.ManikinName);

            foreach (ManikinNameEnum manikinName in manikinEnumValues)
            {
                if (SimDesignerManikinCapabilitiesModel.Instance.HasManikin(manikinName))
                {
                    messages.Add($"\n\n[ {Localization.TranslateEnum(manikinName)} ] {(manikinName == scenario.ManikinName ? " (" + Application.ManikinConverter_Current + ")" : "")}");
                    // The platform is left uninitialized, so the check runs against the manikin
                    // alone. The bool result is ignored because the message already states pass or
                    // fail.
                    CheckCompatibility(PlatformNameEnum.PlatformNameEnum_NotSet, manikinName, out string message);
                    messages.Add($"\n{message}");
                }
            }

            TextViewModel messageModel = new TextViewModel()
            {
                Text = string.Concat(messages.ToArray()).TrimStart('\n'),
                DisplayName = Application.ManikinConverter_Title
            };

            ShowCompatibilityWindow(messageModel);
        }

        private void ShowCompatibilityWindow(Screen rootModel)
        {
            try
            {
                // Any previous result window is closed first, so only one stays open; a failure to
                // close is logged rather than blocking the new window.
                compatibilityWindow?.Close();
            }
            catch (Exception e)
            {
                Log.Error($"Error closing compatibility window: {e}");
            }

            compatibilityWindow = Globals.WindowManager.ShowNonModalWindow(rootModel, width: 700.0);
        }

        /// <summary>
        /// Checks the compatibility of the loaded scenario for the passed manikin and displays the result
        /// </summary>
        public void CheckCurrentCompatibility(ManikinNameEnum currentManikin)
        {
            List<string> messages = new List<string>();
            messages.Add($"\n\n[ {Localization.TranslateEnum(currentManikin)} ]");
            CheckCompatibility(PlatformNameEnum.PlatformNameEnum_NotSet, currentManikin, out string message);
            messages.Add($"\n{message}");

            TextViewModel messageModel = new TextViewModel()
            {
                Text = string.Concat(messages.ToArray()).TrimStart('\n'),
                DisplayName = Application.ManikinConverter_Title
            };
            ShowCompatibilityWindow(messageModel);
        }
    }
}
