using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace simbox
{
    /// <summary>
    /// The signed-in ScenarioCloud session: its login data and token state.
    /// </summary>
    public class ScenarioCloudManager
    {
        private static ScenarioCloudManager instance;

        public static ScenarioCloudManager Get()
        {
            if (instance == null)
            {
                instance = new ScenarioCloudManager();
            }
            return instance;
        }

        /// <summary>
        /// Login data of the current session; null when signed out.
        /// </summary>
        public LoginData _LoginData { get; set; }

        public bool IsTokenExpired()
        {
            return _LoginData == null || _LoginData.ExpiresUtc <= DateTime.UtcNow;
        }

        /// <summary>
        /// A token that has not expired stays in use. An expired one needs the sign-in service,
        /// which is outside this library, so it cannot be renewed here: false.
        /// </summary>
        public Task<bool> RefreshToken()
        {
            return Task.FromResult(_LoginData != null && !IsTokenExpired());
        }

        public void Logout()
        {
            _LoginData = null;
        }
    }

    public class LoginData
    {
        public string AccessToken { get; set; }

        public DateTime ExpiresUtc { get; set; }
    }

    public static class PublicConstants
    {
        /// <summary>
        /// Registry key whose value names the API target that replaces the default base path.
        /// </summary>
        public const string SS20DEVAPI_REGISTRY_PATH = @"HKEY_CURRENT_USER\Software\TELRAVIO\SS20DevApi";
    }

    /// <summary>
    /// Log of the ScenarioCloud client, written to the trace listeners.
    /// </summary>
    public static class Log
    {
        public static void Info(string message)
        {
            Trace.WriteLine(message, "INFO");
        }

        public static void Error(string message)
        {
            Trace.WriteLine(message, "ERROR");
        }
    }

    public static class Localized
    {
        public static string NoOrganization
        {
            get { return "No organization was found for this account. You have been signed out of ScenarioCloud."; }
        }

        public static string NoOrganizationTitle
        {
            get { return "ScenarioCloud"; }
        }
    }
}
