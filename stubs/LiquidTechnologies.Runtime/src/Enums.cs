// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime used by the generated
// classes of 002 (drug file) and 006 (scenario file). Written from those callers only.
// The generated files spell the same enum value in many ways; every spelling they use is accepted
// here as an alias of one value.
namespace LiquidTechnologies.Runtime
{
    /// <summary>End-of-line sequence used when XML text is written.</summary>
    public enum EOLType
    {
        CRLF = 0,
        Windows = CRLF,
        LF = 1,
    }

    /// <summary>Kind of schema the generated classes come from.</summary>
    public enum SchemaType
    {
        XSD = 0,
    }

    public static class WhitespaceUtils
    {
        /// <summary>XML Schema whitespace facet applied to a value when it is read or set.</summary>
        public enum WhitespaceRule
        {
            None = 0,
            NoProcessing = None, E_ignore = None,
            Preserve = 1,
            PRESERVE = Preserve, preserve = Preserve, WS_PRESERVE = Preserve, eWhitespacePreserve = Preserve,
            ePreserve = Preserve, PreserveWhitespace = Preserve, PreserveWhenUnformatted = Preserve,
            Replace = 2,
            Collapse = 3,
            COLLAPSE = Collapse, collapse = Collapse, COLLAPSE_WHITESPACE = Collapse, eWhitespaceCollapse = Collapse,
            WS_COLLAPSE = Collapse, E_collapse = Collapse, eCollapse = Collapse, CollapseToken = Collapse,
            normalize = Collapse,
        }

        public static string Preserve(string value)
        {
            return value;
        }

        public static string Replace(string value)
        {
            if (value == null) return null;
            return value.Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' ');
        }

        public static string Collapse(string value)
        {
            if (value == null) return null;
            var parts = Replace(value).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
            return string.Join(" ", parts);
        }

        public static string Apply(string value, WhitespaceRule rule)
        {
            switch (rule)
            {
                case WhitespaceRule.Replace: return Replace(value);
                case WhitespaceRule.Collapse: return Collapse(value);
                default: return value;
            }
        }
    }
}
