// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: the options that steer
// reading and writing, as the generated classes and the programs set them.
using System.Collections.Generic;

namespace LiquidTechnologies.Runtime
{
    public class SerializationContext
    {
        static readonly SerializationContext _default = new SerializationContext();

        /// <summary>Shared context used by every call that passes none; the registration code fills its aliases.</summary>
        public static SerializationContext Default { get { return _default; } }

        public SerializationContext()
        {
            NamespaceAliases = new Dictionary<string, string>();
            SchemaType = SchemaType.XSD;
            WriteTypeAttribute = true;
            NoOptionalAttributeDefaultOutput = false;
            WriteDefaultElementValues = false;
        }

        /// <summary>Prefix to namespace URI; written as xmlns declarations on the document element.</summary>
        public Dictionary<string, string> NamespaceAliases { get; set; }

        public SchemaType SchemaType { get; set; }

        /// <summary>When true, elements whose object is a subtype of the declared class carry an xsi:type attribute.</summary>
        public bool WriteTypeAttribute { get; set; }

        /// <summary>When true, an optional attribute holding its schema default is left out.</summary>
        public bool NoOptionalAttributeDefaultOutput { get; set; }

        /// <summary>When false, an optional element holding its schema default is left out.</summary>
        public bool WriteDefaultElementValues { get; set; }

        /// <summary>When true, attributes that no property maps are skipped instead of failing the read.</summary>
        public bool IgnoreUnknownAttributes { get; set; }

        /// <summary>When true, elements that no property maps are skipped instead of failing the read.</summary>
        public bool IgnoreUnknownElements { get; set; }

        /// <summary>Context with the aliases of <see cref="Default"/> and the other options at their defaults.</summary>
        internal IEnumerable<KeyValuePair<string, string>> AllAliases()
        {
            var seen = new HashSet<string>();
            foreach (var kv in NamespaceAliases)
                if (seen.Add(kv.Key)) yield return kv;
            if (!ReferenceEquals(this, _default))
                foreach (var kv in _default.NamespaceAliases)
                    if (seen.Add(kv.Key)) yield return kv;
        }
    }

    /// <summary>Name under which 008 builds its contexts; the same options.</summary>
    public class XmlSerializationContext : SerializationContext
    {
    }
}
