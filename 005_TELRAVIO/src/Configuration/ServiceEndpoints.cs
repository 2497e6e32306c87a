/*
 * Holds shared static configuration: endpoint paths, setting names, retry limits and local URLs.
 * Every string field is filled from a StringTable cached-text call when the class is first used.
 * Fields without readonly are shared mutable state, so a runtime assignment is seen by every later
 * reader in the process. Readonly fields and the two constants keep their values for the life of
 * the process.
 */
using App.Text;

namespace TELRAVIO.Configuration
{
    /// <summary>
    /// Global vars and defaults.
    /// </summary>
    [VersionAttribute((byte)1)]
    [Group((byte)0)]
    internal static class ServiceEndpoints
    {
        /// <summary>
        /// Being static readonly, this cannot be reassigned after the static initializer runs,
        /// unlike the non-readonly paths below.
        /// </summary>
        internal static readonly string AuthorizationScheme = StringTable.CachedText4();
        internal static readonly string SecondarySetting = StringTable.CachedText5();

        #region URIs
        /// <summary>
        /// ScenariosPath and OrganizationsPath start from the same cached text. They are not
        /// readonly, so either can be changed at runtime without affecting the other.
        /// </summary>
        internal static string ScenariosPath = StringTable.CachedText6();

        internal static string OrganizationsPath = StringTable.CachedText6();

        internal static string SubscriptionPath = StringTable.CachedText7();

        internal static string FilePath = StringTable.CachedText8();

        internal static string SeventhSetting = StringTable.CachedText9();

        internal static string ScenarioWhitelistPath = StringTable.CachedText10();

        internal static string BasePathSettingName = StringTable.CachedText11();

        internal static string ScenariosPathSettingName = StringTable.CachedText12();

        internal static string OrganizationsPathSettingName = StringTable.CachedText13();

        internal static string SubscriptionPathSettingName = StringTable.CachedText14();

        internal static string ApiTargetRegistryValueName = StringTable.CachedText15();

        internal static string FirstApiTargetBasePath = StringTable.CachedText16();

        internal static string SecondApiTargetBasePath = StringTable.CachedText17();

        internal static string DefaultBasePath = StringTable.CachedText18();

        internal static string FirstApiTargetMarker = StringTable.CachedText19();

        internal static string SecondApiTargetMarker = StringTable.CachedText20();

        internal static string NineteenthSetting = StringTable.CachedText21();

        internal static string TwentiethSetting = StringTable.CachedText22();

        internal static readonly string TwentyFirstSetting = StringTable.CachedText23();

        #endregion URIs
        #region General
        internal static readonly string TwentySecondSetting = StringTable.CachedText24();
        internal static readonly string TwentyThirdSetting = StringTable.CachedText25();


        #endregion General

        /// <summary>
        /// Static readonly rather than const, so callers read this value at runtime instead of
        /// copying it in at compile time.
        /// </summary>
        internal static readonly int MinimumRetries = 0;

        #region Processing
        /// <summary>
        /// Together with MinimumRetries this gives a retry range of 0 to 5.
        /// </summary>
        internal static readonly int MaximumRetries = 5;
        #endregion Processing

        /// <summary>
        /// As a const, this value is copied into calling code at compile time, so changing it
        /// requires those callers to be recompiled.
        /// </summary>
        internal const string LocalBaseUrl = "https://127.0.0.1:7890/";

        /// <summary>
        /// This holds the same loopback address and port as LocalBaseUrl, but it is a separate
        /// constant, so either can be changed alone.
        /// </summary>
        internal const string LocalApiUrl = "https://127.0.0.1:7890/";
    }

}
