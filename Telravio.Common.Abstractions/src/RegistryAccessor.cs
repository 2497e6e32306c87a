using Microsoft.Win32;

namespace Telravio.Common.Abstractions
{
    /// <summary>
    /// One place through which the tools reach the registry hives.
    /// </summary>
    public static class RegistryAccessor
    {
        public static RegistryKey LocalMachine
        {
            get { return Registry.LocalMachine; }
        }

        public static RegistryKey CurrentUser
        {
            get { return Registry.CurrentUser; }
        }

        public static RegistryKey ClassesRoot
        {
            get { return Registry.ClassesRoot; }
        }

        /// <summary>
        /// Reads a value by full key name (e.g. "HKEY_LOCAL_MACHINE\Software\..."): defaultValue
        /// when the value is not there, null when the key is not there.
        /// </summary>
        public static object GetValue(string keyName, string valueName, object defaultValue)
        {
            return Registry.GetValue(keyName, valueName, defaultValue);
        }
    }
}
