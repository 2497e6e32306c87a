using Zalrevel.ManikinCapabilitiesLib;

namespace Zalrevel.ManikinCapabilitiesHelper
{
    /// <summary>
    /// The conversions of <see cref="Enumerations"/> in extension form, e.g.
    /// <c>manikin.ManikinNameEnumToString()</c>.
    /// </summary>
    public static class EnumerationExtensions
    {
        /// <summary>Enum to the simulator name used in files</summary>
        public static string ManikinNameEnumToString(this Enumerations.ManikinNameEnum value)
        {
            return Enumerations.ManikinNameEnumToString(value);
        }

        /// <summary>Enum to the platform name used in files</summary>
        public static string PlatformNameEnumToString(this Enumerations.PlatformNameEnum value)
        {
            return Enumerations.PlatformNameEnumToString(value);
        }
    }
}
