using System;

namespace App.Text
{
    /// <summary>
    /// Hidden string table of the product. Its encoded text is product data that is not part
    /// of these sources: the members the code calls are here, each without text (null); no text
    /// is recovered, guessed or decoded. Jobs that need a text from it do not work.
    /// </summary>
    internal static class StringTable
    {
        internal static string CachedText0() { return null; }
        internal static string CachedText1() { return null; }
        internal static string CachedText2() { return null; }
        internal static string CachedText3() { return null; }
        internal static string CachedText4() { return null; }
        internal static string CachedText5() { return null; }
        internal static string CachedText6() { return null; }
        internal static string CachedText7() { return null; }
        internal static string CachedText8() { return null; }
        internal static string CachedText9() { return null; }
        internal static string CachedText10() { return null; }
        internal static string CachedText11() { return null; }
        internal static string CachedText12() { return null; }
        internal static string CachedText13() { return null; }
        internal static string CachedText14() { return null; }
        internal static string CachedText15() { return null; }
        internal static string CachedText16() { return null; }
        internal static string CachedText17() { return null; }
        internal static string CachedText18() { return null; }
        internal static string CachedText19() { return null; }
        internal static string CachedText20() { return null; }
        internal static string CachedText21() { return null; }
        internal static string CachedText22() { return null; }
        internal static string CachedText23() { return null; }
        internal static string CachedText24() { return null; }
        internal static string CachedText25() { return null; }
        internal static string CachedText163() { return null; }
        internal static string CachedText203() { return null; }
        internal static string CachedText278() { return null; }
        internal static string CachedText279() { return null; }
        internal static string CachedText280() { return null; }
        internal static string CachedText281() { return null; }
        internal static string CachedText282() { return null; }
        internal static string CachedText283() { return null; }
        internal static string CachedText284() { return null; }
        internal static string CachedText285() { return null; }
        internal static string CachedText286() { return null; }
        internal static string CachedText287() { return null; }
        internal static string CachedText288() { return null; }
        internal static string CachedText289() { return null; }
        internal static string CachedText290() { return null; }
    }

    /// <summary>
    /// Marks a class whose strings the hidden string table holds: the table's format version.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class VersionAttribute : Attribute
    {
        public VersionAttribute(byte version) { Version = version; }

        public byte Version { get; }
    }

    /// <summary>
    /// Marks a class whose strings the hidden string table holds: the table group they are in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class GroupAttribute : Attribute
    {
        public GroupAttribute(byte group) { Group = group; }

        public byte Group { get; }
    }
}
