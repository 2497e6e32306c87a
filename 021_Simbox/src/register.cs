/*
 * Registers the .cy8, .sid and .dis extensions under a ProgId with a description and a Decrypt
 * shell verb that runs this executable on the chosen file. Each value written is echoed to w in
 * .reg-file style. If registry access is denied and canElevate is set, the executable restarts
 * itself through runas with -pause -registeradmin; otherwise only a failure line is printed.
 */
using Telravio.Common.Abstractions;
using System;
using System.IO;
using System.Reflection;

namespace Simbox
{
    public class Register
    {
        public static void update(TextWriter w, bool canElevate)
        {
            // The extensions' default values and the ProgId key created below must use this same
            // name for the link to hold.
            string typeName = "simbox_tool";

            string description = "simbox_tool debug functions";

            var extensions = new string[] { ".cy8", ".sid", ".dis" };

            // Otherwise write to default user classes only (needs elevation on Vista and later).
            // http://msdn.microsoft.com/en-us/library/windows/desktop/ms724875(v=vs.85).aspx
            bool perUser = false;

            string pathToCurrentAplication = Assembly.GetExecutingAssembly().Location;

            try
            {
                // perUser chooses between the current user's Software\Classes key and the
                // machine-wide classes root.
                var classes = perUser ?
                    RegistryAccessor.CurrentUser.OpenSubKey(@"Software\Classes", false) :
                    RegistryAccessor.ClassesRoot;

                // Associate file extensions with ProgId.
                // Using no value for extension (e.g. ""),
                // HKEY_CLASSES_ROOT\.cy8\ProgID still has to be set explicitly.
                foreach (var extension in extensions)
                {
                    using (var extensionKey = classes.OpenSubKey(extension, false))
                    {
                        using (var extensionValue = classes.CreateSubKey(extension, false))
                        {
                            // The extension key's unnamed default value names the ProgId, which is
                            // how the shell maps the extension to a type.
                            extensionValue.SetValue(string.Empty, typeName);
                            w.WriteLine("Writing: [" + extensionValue + "] @=\"" + typeName + "\"");
                        }
                    }
                }

                // Create ProgId, targeting our program.
                using (var typeKey = classes.CreateSubKey(typeName, false))
                {
                    typeKey.SetValue(string.Empty, description);
                    w.WriteLine("Writing: [" + typeKey + "] @=\"" + description + "\"");

                    using (var command = typeKey.CreateSubKey(@"shell\Decrypt\command", false))
                    {
                        // The shell replaces %1 with the clicked file's path; the quotes keep
                        // paths containing spaces as one argument.
                        string value = string.Format("\"{0}\" -pause -decrypt \"%1\"", pathToCurrentAplication);
                        command.SetValue(string.Empty, value);

                        w.WriteLine("Writing: [" + command + "] @=\"" + value + "\"");
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                if (canElevate)
                {
                    w.WriteLine("Restarting: " + pathToCurrentAplication);
                    var processInfo = new System.Diagnostics.ProcessStartInfo();
                    // The runas verb asks Windows to start the new process elevated; Process.Start
                    // does not wait, so this method returns before the elevated instance finishes.
                    processInfo.Verb = "runas";
                    processInfo.FileName = pathToCurrentAplication;
                    processInfo.Arguments = "-pause -registeradmin";
                    System.Diagnostics.Process.Start(processInfo);
                }
                else
                {
                    w.WriteLine("Restarting with admin rights failed");
                }
            }
        }
    }
}
