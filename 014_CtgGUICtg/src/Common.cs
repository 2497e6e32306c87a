using System;
using System.Diagnostics;
using System.IO;

namespace CtgGUI.Ctg
{
    /// <summary>
    /// Paths and names shared by the CTG editor.
    /// </summary>
    public class Common
    {
        private static readonly Common instance = new Common();

        public static Common Get()
        {
            return instance;
        }

        /// <summary>
        /// The user's CTG folder, where the editor keeps its presets; created when missing.
        /// </summary>
        public string GetUserCtgDirectory()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zalrevel Medical", "CtgGUI");
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// The name of this application's parameter list on the simulator's parameter server: the
        /// application code and the process id, so two running editors never share a list.
        /// </summary>
        public string GetApplicationParameterListName(string applicationCode)
        {
            return applicationCode + "_" + Process.GetCurrentProcess().Id;
        }
    }
}
