/*
 * Holds process-wide runtime state in static fields: the selected manikin mode, a handler mode and
 * a scenario version pair. setRunningMode stores the mode and then writes the matching file
 * extensions, names, ECG loader and trend path into the shared Params fields. Code that reads
 * those Params fields therefore depends on setRunningMode having run, and on it running again
 * after each mode change. The Is...Mode queries only read the stored mode and group several modes
 * together. IsScenarioMode reads the handler mode kept by setHandlerMode, and updateScenarioName
 * can also be called on its own to rebuild the new-scenario name.
 */
using System;

namespace SimMan
{
    public class RuntimeModeController
    {
        /// <summary>
        /// Major and minor scenario version. Both are 0 until SetScenarioVersion runs, and this
        /// class only stores and returns them.
        /// </summary>
        private static int ScenarioVersionMajor = 0;
        private static int ScenarioVersionMinor = 0;
        /// <summary>
        /// SIMMAN3G and SIM4MAN are aliases with the value of SIMMAN (0). They cannot be told apart
        /// from it at run time and take the SIMMAN branch of setRunningMode.
        /// </summary>
        public enum RuntimeMode
        {
            SIMMAN,
            SIMBABY,
            SIMNEWB,
            ALS,
            SIMJUNIOR,
            VITALSIM,
            SIMMOM,
            SIMMAN3G = SIMMAN,
            SIM4MAN = SIMMAN,
            /// <summary>
            /// With no initializer, TableTopMode takes the previous member's value plus one.
            /// SIM4MAN is 0, so TableTopMode is 1, the same value as SIMBABY. Passing it to
            /// setRunningMode runs the SIMBABY branch, and IsSimBabyMode returns true for it.
            /// </summary>
            TableTopMode
        }
        /// <summary>
        /// This initializer changes no Params field; they are switched only when setRunningMode is
        /// called.
        /// </summary>
        private static RuntimeMode RunningMode = RuntimeMode.SIMMAN;
        public static RuntimeMode GetRunningMode()
        {
            return RunningMode;
        }

        /// <summary>
        /// The constructor is private and every member is static, so the class is used only through
        /// its type name.
        /// </summary>
        private RuntimeModeController() { }

        /// <summary>
        /// Stores the pair as given, with no range check, for the two Current...Version getters to
        /// return.
        /// </summary>
        public static void SetScenarioVersion(int major, int minor)
        {
            ScenarioVersionMajor = major;
            ScenarioVersionMinor = minor;
        }
        public static int CurrentScenarioVersionMajor()
        {
            return ScenarioVersionMajor;
        }
        public static int CurrentScenarioVersionMinor()
        {
            return ScenarioVersionMinor;
        }

        /// <summary>
        /// SIMNEWB is not counted here; IsSimBabyMode covers it. SIMMOM returns true both here and
        /// in IsSimMomMode.
        /// </summary>
        public static bool IsSimManMode()
        {
            if (RuntimeMode.SIMMAN == RunningMode ||
                RuntimeMode.ALS == RunningMode ||
                RuntimeMode.SIMJUNIOR == RunningMode ||
                RuntimeMode.SIMMOM == RunningMode ||
                RuntimeMode.VITALSIM == RunningMode)
            { return true; }
            return false;
        }

        public static bool IsSimBabyMode()
        {
            if (RuntimeMode.SIMBABY == RunningMode ||
                RuntimeMode.SIMNEWB == RunningMode)
            { return true; }
            return false;
        }
        public static bool IsSimMomMode()
        {
            if (RuntimeMode.SIMMOM == RunningMode)
            { return true; }
            return false;
        }

        public enum HandlerModes
        {
            ABC,
            MED,
            MISC,
            NONE
        }

        /// <summary>
        /// Defaults to NONE, so IsScenarioMode returns true until setHandlerMode stores ABC, MED or
        /// MISC.
        /// </summary>
        private static HandlerModes HandlerMode = HandlerModes.NONE;

        public static bool IsScenarioMode()
        {
            if (HandlerMode == HandlerModes.NONE)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The mode is stored before any Params field changes. Each branch reassigns the same group
        /// of Params fields, so values from the previous mode are replaced. TrendParamXmlPath is
        /// the exception, because it is edited in place. The encrypted flag is read only in the
        /// SIMMAN branch. Branches compare with ==, so enum members that share a value all land in
        /// the same branch.
        /// </summary>
        public static void setRunningMode(RuntimeMode _mode,bool encrypted)
        {
            RunningMode = _mode;
            if (_mode == RuntimeMode.SIMBABY)
            {
                // The trend path is rewritten from its current value rather than rebuilt. Here
                // "SimMan", "SimJunior" and "SimMom" become "SimBaby", and switching to SIMMAN
                // turns it back.
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimMan", "SimBaby").Replace("SimJunior", "SimBaby").Replace("SimMom", "SimBaby");
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMBABY;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMBABY;
                Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_SIMBABY;
                Params.SCENARIO_FILE_EXTENSION = ".scb";
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMBABY;
                Params.ECGLoader = Params.SimBabyECGLoader;
                // The SIMBABY branch builds its name with a fixed suffix instead of calling
                // updateScenarioName, so newUserConvention has no effect here.
                Params.NEWSCENARIO_NAME = Params.resTranslate("newScenarioText") + " (SimBaby)";
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMBABY;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahb";
                Params.DRUG_HANDLER_EXTENSION = ".dhb";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhb";
                Params.GENERIC_HANDLER_EXTENSION = ".hnb";
            }
            else if (_mode == RuntimeMode.SIMMAN)
            {
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimBaby", "SimMan").Replace("SimJunior", "SimMan").Replace("SimMom", "SimMan");
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMMAN;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMMAN;
                // Only SIMMAN has an encrypted variant of the scenario extensions.
                if (encrypted)
                {
                    Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_SIMMAN_ENCRYPTED;
                    Params.SCENARIO_FILE_EXTENSION = Params.SCENARIO_FILE_EXTENSION_SIMMAN_ENCRYPTED;
                }
                else
                {
                    Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_SIMMAN;
                    Params.SCENARIO_FILE_EXTENSION = ".sce";
                }
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMMAN;
                Params.ECGLoader = Params.SimManECGLoader;
                updateScenarioName();
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMMAN;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahn";
                Params.DRUG_HANDLER_EXTENSION = ".dhn";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhn";
                Params.GENERIC_HANDLER_EXTENSION = ".hne";
            }
            else if (_mode == RuntimeMode.SIMNEWB)
            {
                // Only "SimBaby" is replaced here, so a "SimJunior" or "SimMom" left by an earlier
                // mode stays. For example, after SIMJUNIOR then SIMNEWB, the path still contains
                // "SimJunior".
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimBaby", "SimMan");
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMMAN;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMMAN;
                Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_SIMNEWB;
                Params.SCENARIO_FILE_EXTENSION = ".sct";
                // These two values are overwritten three lines below, so SIMNEWB ends with the
                // SimMan default frame and the SimMan ECG loader.
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMBABY;
                Params.ECGLoader = Params.SimBabyECGLoader;
                // Just for the script editor to load SIMNEW enhancements
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMMAN;
                Params.ECGLoader = Params.SimManECGLoader;
                updateScenarioName();
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMMAN;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahn";
                Params.DRUG_HANDLER_EXTENSION = ".dhn";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhn";
                // SIMNEWB shares the SimMan airway, drug and vocal extensions and differs only in
                // the generic handler extension.
                Params.GENERIC_HANDLER_EXTENSION = ".hnt";
            }
            else if (_mode == RuntimeMode.ALS)
            {
                // As in the SIMNEWB branch, only "SimBaby" is replaced, so a "SimJunior" or
                // "SimMom" path is kept.
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimBaby", "SimMan");
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMMAN;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMMAN;
                Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_ALS;
                Params.SCENARIO_FILE_EXTENSION = ".sca";
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMMAN;
                Params.ECGLoader = Params.SimManECGLoader;
                updateScenarioName();
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMMAN;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahn";
                Params.DRUG_HANDLER_EXTENSION = ".dhn";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhn";
                Params.GENERIC_HANDLER_EXTENSION = ".hna";
            }
            else if (_mode == RuntimeMode.SIMJUNIOR)
            {
                // This replaces "SimMan" and "SimBaby", so the path changes if the previous
                // mode left either of them in it.
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimMan", "SimJunior").Replace("SimBaby", "SimJunior");
                // Like every mode except SIMBABY, SimJunior uses the SimMan scenario type, host
                // executable and version string. Only the extensions and trend path set it apart.
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMMAN;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMMAN;
                Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_SIMJUNIOR;
                Params.SCENARIO_FILE_EXTENSION = ".scj";
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMMAN;
                Params.ECGLoader = Params.SimManECGLoader;
                updateScenarioName();
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMMAN;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahn";
                Params.DRUG_HANDLER_EXTENSION = ".dhn";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhn";
                Params.GENERIC_HANDLER_EXTENSION = ".hnj";
            }
            else if (_mode == RuntimeMode.SIMMOM)
            {
                // As with SimJunior, this replaces "SimMan" and "SimBaby". Other names in the path
                // stay as they are.
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimMan", "SimMom").Replace("SimBaby", "SimMom");
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMMAN;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMMAN;
                Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_SIMMOM;
                Params.SCENARIO_FILE_EXTENSION = ".scm";
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMMAN;
                Params.ECGLoader = Params.SimManECGLoader;
                updateScenarioName();
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMMAN;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahn";
                Params.DRUG_HANDLER_EXTENSION = ".dhn";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhn";
                Params.GENERIC_HANDLER_EXTENSION = ".hnm";
            }
            else if (_mode == RuntimeMode.VITALSIM)
            {
                // As in ALS, only "SimBaby" is mapped back, so earlier SimJunior or SimMom names
                // stay in the path.
                Params.TrendParamXmlPath = Params.TrendParamXmlPath.Replace("SimBaby", "SimMan");
                Params.SCENARIO_TYPE = Params.SCENARIO_TYPE_SIMMAN;
                Params.HOST_EXECUTABLE_FILENAME = Params.HOST_EXECUTABLE_FILENAME_SIMMAN;
                Params.SCENARIO_EXTENSION = Params.SCENARIO_EXTENSION_VITALSIM;
                Params.SCENARIO_FILE_EXTENSION = ".scn";
                Params.DEFAULTFRAME_FILENAME = Params.DEFAULTFRAME_FILENAME_SIMMAN;
                Params.ECGLoader = Params.SimManECGLoader;
                updateScenarioName();
                Params.SCENARIO_VERSION_STRING = Params.SCENARIO_VERSION_STRING_SIMMAN;
                Params.AIRWAY_HANDLER_EXTENSION = ".ahn";
                Params.DRUG_HANDLER_EXTENSION = ".dhn";
                Params.VOCAL_SOUND_HANDLER_EXTENSION = ".vhn";
                Params.GENERIC_HANDLER_EXTENSION = ".hnn";
            }
            // Runs after whichever branch was taken, so the handler directory is reset on every
            // call. This includes an integer cast to RuntimeMode that matches no branch, where
            // this is the only Params field changed.
            Params.HANDLER_DIR = Params.GENERIC_HANDLERS_DIR;
        }
        public static void updateScenarioName()
        {
            // Only the newUserConvention flag chooses the suffix; the running mode is not read.
            // ALS, SIMJUNIOR, SIMMOM, VITALSIM and SIMNEWB therefore all get a SimMan label.
            string manikinString = (Params.newUserConvention) ? "(SimMan 3G)" : "(SimMan Classic)";
            Params.NEWSCENARIO_NAME = Params.resTranslate("newScenarioText") + " " + manikinString;
        }
        /// <summary>
        /// Does not touch Params; it only changes what IsScenarioMode returns.
        /// </summary>
        public static void setHandlerMode(HandlerModes _mode)
        {
            HandlerMode = _mode;
        }
    }
}
