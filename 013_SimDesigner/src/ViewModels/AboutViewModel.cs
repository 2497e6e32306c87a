using System;
using System.Linq;
using System.Globalization;
using System.Reflection;
using Microsoft.Win32;
using Zalrevel.ManikinCapabilitiesHelper;
using System.Windows;

namespace SimDesigner.ViewModels
{
    public class AboutViewModel: ViewModelBase
    {
        #region member
        private string title;
        private string version;
        private string description;
        private string copyright;
        private string buildDate;
        #endregion member

        #region functions
        /// <summary>
        /// Get version of the executing assembly
        /// </summary>
        public static System.Version GetAssemblyVersion()
        {
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(System.Reflection.Assembly.GetExecutingAssembly().FullName);

            return assemblyName.Version;
        }

        public static System.Version GetEditorVersion()
        {
            // Starts from the assembly version and replaces it with the registry version when one
            // is present and parseable, so an installed version string wins.
            System.Version v = GetAssemblyVersion();

            System.Version regversion = GetRegistryVersion();
            if (regversion != null) v = regversion;

            return v;
        }

        /// <summary>
        /// Interns Infos
        /// </summary>
        /// <param name="title">Titel</param>
        /// <param name="version">Version</param>
        /// <param name="copyright">Copyright</param>
        /// <param name="description">Description</param>
        /// <param name="buildDate">Date of build</param>
        public static void GetAssemblyInfo(out string title, out string version, out string copyright, out string description, out string buildDate)
        {
            // Get assembly
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = new System.Reflection.AssemblyName(assembly.FullName);

            // Get title
            title = assemblyName.Name;

            // Get version
            version = assemblyName.Version.ToString();

            // Get copyright
            System.Reflection.AssemblyCopyrightAttribute[] AssemblyCopyrightArray;
            AssemblyCopyrightArray = (System.Reflection.AssemblyCopyrightAttribute[])assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);
            copyright = AssemblyCopyrightArray[0].Copyright;

            // Get description
            System.Reflection.AssemblyDescriptionAttribute[] AssemblyDescriptionArray;
            AssemblyDescriptionArray = (System.Reflection.AssemblyDescriptionAttribute[])assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyDescriptionAttribute), false);
            description = AssemblyDescriptionArray[0].Description;

            // Get build date
            DateTime date = new DateTime();
            // Pre-set so that, if the calculation below throws, buildDate still holds the text of
            // a default DateTime rather than staying unassigned.
            buildDate = date.ToString();
            try
            {
                // The Build part counts days and the Revision part counts two-second steps from
                // the parsed base date: Build 100 with Revision 3600 adds 100 days and 7200
                // seconds, i.e. two hours.
                int addDays = assemblyName.Version.Build;
                int addSecs = assemblyName.Version.Revision;
                IFormatProvider format = new CultureInfo("en-US");

                // The fixed en-US culture makes the base date parse the same way regardless of the
                // machine's regional settings.
                date = DateTime.Parse("1/1/2000 00:00:00", format);
                TimeSpan span = new TimeSpan(addDays, 00, 00, addSecs * 2, 0);
                date = date + span;
                buildDate = date.ToString();
            }
            catch (Exception)
            { }

            // Same override as GetEditorVersion: the shown version becomes the registry's when
            // available, while the build date stays computed from the assembly version.
            System.Version v = GetRegistryVersion();
            if (v != null) version = v.ToString();
        }

        /// <summary>
        /// Get Version from windows software registry
        /// </summary>
        public static System.Version GetRegistryVersion()
        {
            try
            {
                // Registry.GetValue returns null when the key is missing and the empty default
                // when the value is missing; both cases, and any text that Version cannot parse,
                // end in null through the check or the catch.
                object ver_obj = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Zalrevel Medical\SimDesigner", "Version", "");
                if ((ver_obj != null) && (!string.IsNullOrEmpty(ver_obj.ToString())))
                    return new System.Version(ver_obj.ToString());
            }
            catch (Exception)
            { }
            return null;
        }
        #endregion functions

        /// <summary>
        /// Ctor
        /// </summary>
        public AboutViewModel()
            : base()
        {
            // Runs once, so the about data reflects the assembly and registry as they were when
            // the view model was created.
            GetAssemblyInfo(out title, out version, out copyright, out description, out buildDate);
        }

        /// <summary>
        /// Access to member
        /// </summary>
        public string Title
        {
            get
            {
                return title;
            }
        }

        public string Version
        {
            get
            {
                if (version.ToLower().Contains("beta") || version.ToLower().Contains("alpha"))
                {
                    return version;
                }
                else
                {
                    return version;
                }
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
        }

        public string Copyright
        {
            get
            {
                return copyright;
            }
        }

        public string BuildDate
        {
            get
            {
                return buildDate;
            }
        }

        public void Ok()
        {
            TryCloseAsync();
        }

        public void OnClicked()
        {
            // The as-cast gives null when the key is missing or the value is not a string; null or
            // empty leaves out the branch line.
            string branch = Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\Microsoft\Windows\CurrentVersion\Uninstall\Zalrevel Instructor Application", "Branch", "") as string;

            // Yields the branch name and a newline, followed by the localized format filled with
            // the two DataVersion values; without a branch, only the formatted line remains.
            string msg =
                (string.IsNullOrEmpty(branch) ? "" : (branch + Environment.NewLine))
                + string.Format(
                    Localization.TranslatePresentation("AboutCapabiliesVersions_Format"),
                    ManikinCapabilitiesModel.get().Capabilities.DataVersion,
                    ManikinCapabilitiesModel.get().EventCapabilities.DataVersion
                );

            Globals.MessageBox(msg, Localization.TranslatePresentation("Title_AdditionalVersionInformation"), MessageBoxButton.OK);
        }
    }
}
