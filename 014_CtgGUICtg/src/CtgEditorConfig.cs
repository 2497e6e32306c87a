using System;
using System.IO;
using Zalrevel.ScenarioFileLib;

namespace CtgGUI.Ctg
{
    /// <summary>
    /// Configuration for the ctg editor, set when invoking the ctg editor.
    /// </summary>
    public class CtgEditorConfig
    {
        private string _localpatterns;

        /// <summary>
        /// This is the root path for the client files.
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// Localpatterns is the XML.
        /// </summary>
        public string LocalPatterns
        {
            get { 
                // The preset file must be configured before the patterns can be read, even when a
                // value was assigned through the setter.
                if (string.IsNullOrEmpty(LocalPresetFile))
                {
                    throw new ArgumentException("LocalPresetFile is not set!");
                }
                // Loaded once and cached. A missing file yields the XML of an empty CtgPatterns,
                // so callers always get parseable XML rather than null.
                if (_localpatterns == null)
                {
                    _localpatterns = File.Exists(LocalPresetFile) ? File.ReadAllText(LocalPresetFile) : new CtgPatterns().ToXml();
                }
                return _localpatterns;
            }
            // Assigning null clears the cache, so the next read reloads from LocalPresetFile.
            set { _localpatterns = value; }
        }

        /// <summary>
        /// File containing all patterns that exist on the sim computer.
        /// </summary>
        public string SimulationPresetFile { get; set; }

        /// <summary>
        /// The folder to store files in Simulation
        /// </summary>
        public string SimulationPresetFolder
        {
            get { return Path.GetDirectoryName(SimulationPresetFile); }
        }

        /// <summary>
        /// The file to use for list of presets used by CtgGUI
        /// </summary>
        public string LocalPresetFile { get; set; }

        /// <summary>
        /// The folder of the local preset file.
        /// </summary>
        public string LocalPresetFolder
        {
            get { return Path.GetDirectoryName(LocalPresetFile); }
        }

        /// <summary>
        /// Temporray file for local patterns.
        /// </summary>
        public string TempFile { get; set; }

        /// <summary>
        /// Temporary file for base line patterns.
        /// </summary>
        public string TempBaselineFile { get; set; }

        public bool ShowManagePresetsDirect { get; set; }

        /// <summary>
        /// Set this property to accept a patterns xml file from C#
        /// </summary>
        public string ServerPatterns { get; set; }

        /// <summary>
        /// Window Height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Window Width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Window Top position
        /// </summary>
        public int Top { get; set; }

        /// <summary>
        /// Window Left position
        /// </summary>
        public int Left { get; set; }

        public bool IsSimdesigner { get; set; }

        public bool UseToolwindow { get; set; }

        /// <summary>
        /// The user directory default means LocalPresetFile is never empty unless a caller clears
        /// it.
        /// </summary>
        public CtgEditorConfig()
        {
            LocalPresetFile = Path.Combine(Common.Get().GetUserCtgDirectory(), "CtgPresets.xml");
            // A value of -1 means the window keeps its own default size or position rather than a
            // stored one.
            Height = -1;//default to window DefaultHeight
            Width = -1;//default to window DefaultWidth
            Top = -1;
            Left = -1;
        }

        /// <summary>
        /// Get the folder containing CtgPresets.xml.
        /// Throws exception if not set in configurations.
        /// </summary>
        /// <returns>User directory or folder containing the local preset file</returns>
        public string GetLocalPatternFolder()
        {
            if (string.IsNullOrEmpty(LocalPresetFile))
            {
                throw new ArgumentException("LocalPresetFile is not set!");
            }

            // When the preset file does not exist yet, the user directory is returned instead of
            // the configured folder, which may be different.
            if (!File.Exists(LocalPresetFile))
            {
                return Common.Get().GetUserCtgDirectory();
            }
            return Path.GetDirectoryName(LocalPresetFile);
        }

        /// <summary>
        /// Returns an empty string, not null, when the file is missing or SimulationPresetFile is
        /// unset, because File.Exists is false for null.
        /// </summary>
        public string GetSimulationPatterns()
        {
            if (!File.Exists(SimulationPresetFile))
            {
                return string.Empty;
            }

            return File.ReadAllText(SimulationPresetFile);
        }
    }
}
