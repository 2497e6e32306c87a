// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: the base class of every
// generated class, with the load and save forms that 002, 004, 006, 008 and 013 call. The work is
// done by Internal.XmlBinder, by reflection over the member attributes.
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Xml;
using LiquidTechnologies.Runtime.Internal;

namespace LiquidTechnologies.Runtime
{
    /// <summary>Members every generated class and interface offers.</summary>
    public interface XmlObjectInterface
    {
        XmlObjectBase GetBase();
        string Namespace { get; }
        string ToXml();
    }

    public abstract class XmlObjectBase : XmlObjectInterface, ICloneable, INotifyPropertyChanged
    {
        /// <summary>How the children of a class are grouped. Only the choice matters to reading.</summary>
        public enum XmlElementGroupType
        {
            Sequence = 0,
            SEQUENCE = Sequence, Normal = Sequence, None = Sequence, NONE = Sequence, Element = Sequence,
            SeqElements = Sequence, seqtype = Sequence, Seq = Sequence, eNone = Sequence, Standard = Sequence,
            Single = Sequence, eType_ET_NORMAL = Sequence, Implicit = Sequence, ELEMENT_GROUP_NONE = Sequence,
            Choice = 1,
        }

        /// <summary>Kind of element a class or member maps to; descriptive only.</summary>
        public enum XmlElementType
        {
            Element = 0,
            Normal = Element, None = Element, Class = Element, cls = Element, NONE = Element, ElementOrType = Element,
            Cls = Element, eRegularElement = Element, Unknown = Element, ElementInitialized = Element, XmlElement = Element,
            Sequence = Element, eType_ET_CLASS = Element, Standard = Element, COMPLEX_OBJECT = Element, EXPLICIT = Element,
            ELEMENT_LOCAL = Element, Local = Element,
        }

        /// <summary>Element name this object is written under; set by the constructors and by the parent's setters.</summary>
        protected string _elementName;

        protected XmlObjectBase() { }

        /// <summary>Resets every member to its default; run before an object is read.</summary>
        protected abstract void Init();

        public abstract object Clone();

        public abstract XmlObjectBase GetBase();

        public abstract string Namespace { get; }

        protected abstract string TargetNamespace { get; }

        /// <summary>Name of the element this object is written under.</summary>
        public string ElementName { get { return _elementName; } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string propertyName)
        {
            var h = PropertyChanged;
            if (h != null) h(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void SetElementName(XmlObjectBase value, string elementName)
        {
            if (value != null) value._elementName = elementName;
        }

        protected void Throw_IfPropertyIsNull(object value, string propertyName)
        {
            if (value == null)
                throw new LtInvalidStateException(string.Format("The property {0} is mandatory and cannot be set to null.", propertyName));
        }

        /// <summary>Checks a namespace against an xs:any namespace constraint (##any, ##other, ##local, ##targetNamespace or a list).</summary>
        protected void TestNamespace(string namespaceUri, string allowed, string targetNamespace)
        {
            namespaceUri = namespaceUri ?? "";
            foreach (string token in (allowed ?? "##any").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (token == "##any") return;
                if (token == "##other" && namespaceUri != targetNamespace && namespaceUri != "") return;
                if (token == "##local" && namespaceUri == "") return;
                if (token == "##targetNamespace" && namespaceUri == targetNamespace) return;
                if (token == namespaceUri) return;
            }
            throw new LtInvalidStateException(string.Format("The namespace '{0}' is not allowed here ({1}).", namespaceUri, allowed));
        }

        internal void InitInternal() { Init(); }
        internal void SetElementNameInternal(string name) { _elementName = name; }

        /// <summary>Checks the licensee and schema the generated code registers with.</summary>
        public static void Register(string licensee, string schemaName, string licenseKey)
        {
            if (string.IsNullOrEmpty(licensee) || string.IsNullOrEmpty(schemaName))
                throw new ArgumentException("Registration needs a licensee and a schema name.");
        }

        public static XmlDocument LoadXmlDocument(string xmlIn, SerializationContext context)
        {
            var doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            doc.LoadXml(xmlIn);
            return doc;
        }

        public static XmlDocument LoadXmlDocument(Stream stream, SerializationContext context)
        {
            var doc = new XmlDocument { PreserveWhitespace = true, XmlResolver = null };
            doc.Load(stream);
            return doc;
        }

        // ---- reading ----

        public void FromXml(string xmlIn) { FromXml(xmlIn, SerializationContext.Default); }

        public void FromXml(string xmlIn, SerializationContext context)
        {
            FromXmlElement(LoadXmlDocument(xmlIn, context).DocumentElement, context);
        }

        public void FromXmlStream(Stream stream) { FromXmlStream(stream, SerializationContext.Default); }

        public void FromXmlStream(Stream stream, SerializationContext context)
        {
            FromXmlElement(LoadXmlDocument(stream, context).DocumentElement, context);
        }

        public void FromXmlFile(string fileName) { FromXmlFile(fileName, SerializationContext.Default); }

        public void FromXmlFile(string fileName, SerializationContext context)
        {
            using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
                FromXmlStream(fs, context);
        }

        public void FromXmlElement(XmlElement xmlParent) { FromXmlElement(xmlParent, SerializationContext.Default); }

        /// <summary>Replaces this object's content with the element's (Init first, then every mapped member).</summary>
        public void FromXmlElement(XmlElement xmlParent, SerializationContext context)
        {
            if (xmlParent == null) throw new ArgumentNullException("xmlParent");
            XmlBinder.Read(this, xmlParent, context ?? SerializationContext.Default);
        }

        // ---- writing ----

        public string ToXml()
        {
            return ToXml(true, Formatting.Indented, EOLType.CRLF, SerializationContext.Default);
        }

        public string ToXml(bool includeDocHeader, Formatting formatting, EOLType eolType, SerializationContext context)
        {
            var sw = new Utf8StringWriter();
            using (XmlWriter w = XmlWriter.Create(sw, XmlBinder.WriterSettings(includeDocHeader, formatting, Encoding.UTF8, eolType)))
                XmlBinder.WriteDocument(this, w, context ?? SerializationContext.Default);
            return sw.ToString();
        }

        public Stream ToXmlStream()
        {
            return ToXmlStream(true, Formatting.Indented, Encoding.UTF8, EOLType.CRLF, SerializationContext.Default);
        }

        /// <summary>Writes the document into a new memory stream, returned at position 0.</summary>
        public Stream ToXmlStream(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eolType, SerializationContext context)
        {
            var ms = new MemoryStream();
            ToXmlStream(ms, includeDocHeader, formatting, encoding, eolType, context);
            ms.Seek(0, SeekOrigin.Begin);
            return ms;
        }

        public void ToXmlStream(Stream stream, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eolType, SerializationContext context)
        {
            var settings = XmlBinder.WriterSettings(includeDocHeader, formatting, encoding ?? Encoding.UTF8, eolType);
            settings.CloseOutput = false;
            using (XmlWriter w = XmlWriter.Create(stream, settings))
                XmlBinder.WriteDocument(this, w, context ?? SerializationContext.Default);
        }

        public void ToXmlFile(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eolType)
        {
            ToXmlFile(fileName, includeDocHeader, formatting, encoding, eolType, SerializationContext.Default);
        }

        public void ToXmlFile(string fileName, bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eolType, SerializationContext context)
        {
            using (var fs = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None))
                ToXmlStream(fs, includeDocHeader, formatting, encoding, eolType, context);
        }

        sealed class Utf8StringWriter : StringWriter
        {
            public Utf8StringWriter() : base(System.Globalization.CultureInfo.InvariantCulture) { }
            public override Encoding Encoding { get { return Encoding.UTF8; } }
        }
    }

    /// <summary>Base of the classes generated from a schema (XmlCommonBase of each library derives from it).</summary>
    public abstract class XmlGeneratedClass : XmlObjectBase
    {
        protected XmlGeneratedClass() : base() { }
    }

    /// <summary>Untyped element (wildcard xs:any content), kept as XML.</summary>
    public class Element : ICloneable
    {
        XmlElement _element;

        public Element(XmlElement element)
        {
            if (element == null) throw new ArgumentNullException("element");
            var doc = new XmlDocument { PreserveWhitespace = true };
            _element = (XmlElement)doc.ImportNode(element, true);
            doc.AppendChild(_element);
        }

        public XmlElement XmlElement { get { return _element; } }
        public string Namespace { get { return _element.NamespaceURI; } }
        public object Clone() { return new Element(_element); }
    }

    /// <summary>Helpers the generated class factories use to pick the class for an element.</summary>
    public static class ClassFactoryHelper
    {
        public const string XsiNamespace = "http://www.w3.org/2001/XMLSchema-instance";

        /// <summary>Local name of the element's xsi:type, or "" when it has none.</summary>
        public static string GetElementType(XmlElement element)
        {
            string t = element.GetAttribute("type", XsiNamespace);
            if (string.IsNullOrEmpty(t)) return "";
            int i = t.IndexOf(':');
            return i < 0 ? t : t.Substring(i + 1);
        }

        /// <summary>Namespace URI of the element's xsi:type, resolved from its prefix.</summary>
        public static string GetElementTypeNamespaceUri(XmlElement element)
        {
            string t = element.GetAttribute("type", XsiNamespace);
            if (string.IsNullOrEmpty(t)) return "";
            int i = t.IndexOf(':');
            string prefix = i < 0 ? "" : t.Substring(0, i);
            return element.GetNamespaceOfPrefix(prefix) ?? "";
        }

        /// <summary>Creates the class mapped to a name in a namespace, or null when none is.</summary>
        public static XmlObjectBase CreateObject(System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, Type>> map,
            string elementName, string namespaceUri, SerializationContext context)
        {
            System.Collections.Generic.Dictionary<string, Type> names;
            Type t;
            if (map == null || !map.TryGetValue(namespaceUri ?? "", out names) || !names.TryGetValue(elementName ?? "", out t))
                return null;
            return (XmlObjectBase)Activator.CreateInstance(t);
        }
    }
}
