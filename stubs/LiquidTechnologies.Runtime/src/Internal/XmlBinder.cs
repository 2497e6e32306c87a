// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: the reader and writer.
// Works by reflection over the member attributes of the generated classes: attributes first, then
// the text content, then the child elements in the order the properties are declared.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace LiquidTechnologies.Runtime.Internal
{
    /// <summary>What the reader and writer need from a collection of repeated elements.</summary>
    public interface IXmlTypeCollection
    {
        int MinOccurs { get; }
        int MaxOccurs { get; }
        int Count { get; }
        bool HoldsObjects { get; }
        Type ItemType { get; }
        void AddObject(XmlObjectBase item);
        void AddText(string text);
        string ItemText(int index);
        XmlObjectBase ItemObject(int index);
    }

    public static class XmlBinder
    {
        enum Kind { Attribute, Text, Primitive, Enum, Class, Abstract, Untyped, Collection }

        sealed class Member
        {
            public PropertyInfo Property;
            public PropertyInfo ValidProperty;
            public MemberInfoAttribute Info;
            public PrimitiveValueInfoAttribute TextInfo;
            public Kind Kind;
            public bool Mandatory;
            public bool Choice;
            public string Name { get { return Info == null ? "" : Info.Name; } }
            public string Ns { get { return Info == null ? "" : Info.Namespace; } }
        }

        sealed class ClassMap
        {
            public XmlObjectInfoAttribute Info;
            public List<Member> Attributes = new List<Member>();
            public Member Text;
            public List<Member> Elements = new List<Member>();
            public HashSet<string> ElementNames = new HashSet<string>();
        }

        static readonly Dictionary<Type, ClassMap> _maps = new Dictionary<Type, ClassMap>();

        static ClassMap MapOf(Type type)
        {
            lock (_maps)
            {
                ClassMap map;
                if (_maps.TryGetValue(type, out map)) return map;
                map = new ClassMap { Info = type.GetCustomAttribute<XmlObjectInfoAttribute>(false) };
                var chain = new List<Type>();
                for (Type t = type; t != null && t != typeof(XmlObjectBase); t = t.BaseType) chain.Insert(0, t);
                foreach (Type t in chain)
                {
                    var props = t.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .OrderBy(p => p.MetadataToken);
                    foreach (PropertyInfo p in props)
                    {
                        var m = Describe(type, p);
                        if (m == null) continue;
                        if (m.Kind == Kind.Attribute) map.Attributes.Add(m);
                        else if (m.Kind == Kind.Text) map.Text = m;
                        else { map.Elements.Add(m); map.ElementNames.Add(m.Name); }
                    }
                }
                _maps[type] = map;
                return map;
            }
        }

        static Member Describe(Type owner, PropertyInfo p)
        {
            var m = new Member { Property = p };
            foreach (object a in p.GetCustomAttributes(true))
            {
                if (a is PrimitiveValueInfoAttribute) { m.TextInfo = (PrimitiveValueInfoAttribute)a; m.Kind = Kind.Text; return m; }
                var info = a as MemberInfoAttribute;
                if (info == null) continue;
                m.Info = info;
                if (info is AttributeInfoPrimitiveAttribute || info is AttributeInfoEnumAttribute) m.Kind = Kind.Attribute;
                else if (info is ElementInfoSeqPrimMndAttribute || info is ElementInfoSeqPrimOptAttribute) m.Kind = Kind.Primitive;
                else if (info is ElementInfoSeqEnumMndAttribute || info is ElementInfoSeqEnumOptAttribute) m.Kind = Kind.Enum;
                else if (info is AbstractMemberInfoAttribute) m.Kind = Kind.Abstract;
                else if (info is ClassMemberInfoAttribute) m.Kind = Kind.Class;
                else if (info is ElementInfoSeqUntpdOptAttribute) m.Kind = Kind.Untyped;
                else m.Kind = Kind.Collection;
                m.Choice = info is ElementInfoChoiceClsOptAttribute || info is ElementInfoChoiceAbsClsOptAttribute;
                m.Mandatory = info is ElementInfoSeqPrimMndAttribute || info is ElementInfoSeqEnumMndAttribute
                    || info is ElementInfoSeqClsMndAttribute
                    || (m.Kind == Kind.Attribute && info.ValidPropertyName == null);
                if (info.ValidPropertyName != null)
                    m.ValidProperty = owner.GetProperty(info.ValidPropertyName, BindingFlags.Public | BindingFlags.Instance);
                return m;
            }
            return null;
        }

        static Exception Unwrap(TargetInvocationException e)
        {
            return e.InnerException ?? e;
        }

        static object Get(Member m, object target)
        {
            try { return m.Property.GetValue(target, null); }
            catch (TargetInvocationException e) { throw Unwrap(e); }
        }

        static void Set(Member m, object target, object value)
        {
            try { m.Property.SetValue(target, value, null); }
            catch (TargetInvocationException e) { throw Unwrap(e); }
        }

        static bool IsValid(Member m, object target)
        {
            if (m.ValidProperty == null) return true;
            return (bool)m.ValidProperty.GetValue(target, null);
        }

        /// <summary>Calls a static XxxFromString / XxxToString method of an Enumerations class (or a class factory method).</summary>
        public static object InvokeConversion(Type owner, string method, object argument)
        {
            MethodInfo mi = owner.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == 1);
            if (mi == null) throw new LtException(string.Format("{0} has no method {1}.", owner.FullName, method));
            try { return mi.Invoke(null, new[] { argument }); }
            catch (TargetInvocationException e) { throw Unwrap(e); }
        }

        // ================= reading =================

        public static void Read(XmlObjectBase target, XmlElement element, SerializationContext context)
        {
            target.InitInternal();
            target.SetElementNameInternal(element.LocalName);
            ReadContent(target, element, context);
        }

        static void ReadContent(XmlObjectBase target, XmlElement element, SerializationContext context)
        {
            ClassMap map = MapOf(target.GetType());
            string where = element.LocalName;

            // attributes
            var used = new HashSet<XmlAttribute>();
            foreach (Member m in map.Attributes)
            {
                XmlAttribute a = FindAttribute(element, m.Name, m.Ns);
                if (a == null)
                {
                    if (m.Mandatory && DefaultOf(m) == null)
                        throw new LtValidationException(string.Format("The mandatory attribute '{0}' is missing from element '{1}'.", m.Name, where));
                    continue;
                }
                used.Add(a);
                Set(m, target, AttributeValue(m, a.Value));
            }
            if (!context.IgnoreUnknownAttributes)
                foreach (XmlAttribute a in element.Attributes)
                {
                    if (used.Contains(a) || a.Prefix == "xmlns" || a.Name == "xmlns" || a.NamespaceURI == ClassFactoryHelper.XsiNamespace
                        || a.NamespaceURI == "http://www.w3.org/XML/1998/namespace")
                        continue;
                    throw new LtValidationException(string.Format("The attribute '{0}' is not expected in element '{1}'.", a.Name, where));
                }

            // text content
            if (map.Text != null)
                Set(map.Text, target, Conversions.FromString(element.InnerText, map.Text.Property.PropertyType, map.Text.TextInfo.Conversion, map.Text.TextInfo.Whitespace));

            // child elements
            var children = element.ChildNodes.OfType<XmlElement>().ToList();
            if (context.IgnoreUnknownElements)
                children = children.Where(c => map.ElementNames.Contains(c.LocalName)).ToList();
            int pos = 0;
            bool choiceTaken = false;
            bool isChoice = map.Info != null && map.Info.GroupType == XmlObjectBase.XmlElementGroupType.Choice;
            foreach (Member m in map.Elements)
            {
                XmlElement current = pos < children.Count ? children[pos] : null;
                bool matches = current != null && current.LocalName == m.Name && !(isChoice && choiceTaken);
                if (m.Kind == Kind.Collection)
                {
                    var col = (IXmlTypeCollection)Get(m, target);
                    while (pos < children.Count && children[pos].LocalName == m.Name)
                    {
                        if (col.MaxOccurs >= 0 && col.Count >= col.MaxOccurs) break;
                        XmlElement c = children[pos++];
                        if (col.HoldsObjects)
                            col.AddObject(ReadObject(col.ItemType, c, m.Name, context));
                        else
                            col.AddText(c.InnerText);
                    }
                    if (col.Count < col.MinOccurs)
                        throw new LtValidationException(string.Format("Element '{0}' needs at least {1} '{2}' element(s), found {3}.", where, col.MinOccurs, m.Name, col.Count));
                    continue;
                }
                if (!matches)
                {
                    if (m.Mandatory && !isChoice)
                        throw new LtValidationException(string.Format("The mandatory element '{0}' is missing from element '{1}'{2}.", m.Name, where,
                            current == null ? "" : " (found '" + current.LocalName + "')"));
                    continue;
                }
                pos++;
                choiceTaken = true;
                switch (m.Kind)
                {
                    case Kind.Primitive:
                        var pi = (PrimitiveMemberInfoAttribute)m.Info;
                        Set(m, target, Conversions.FromString(current.InnerText, m.Property.PropertyType, pi.Conversion, pi.Whitespace));
                        break;
                    case Kind.Enum:
                        var ei = (EnumMemberInfoAttribute)m.Info;
                        Set(m, target, InvokeConversion(ei.Enumerations, ei.FromStringMethod, current.InnerText.Trim()));
                        break;
                    case Kind.Class:
                        var ci = (ClassMemberInfoAttribute)m.Info;
                        Set(m, target, ReadObject(ci.MemberType ?? m.Property.PropertyType, current, m.Name, context));
                        break;
                    case Kind.Abstract:
                        var ai = (AbstractMemberInfoAttribute)m.Info;
                        object made;
                        MethodInfo create = ai.ClassFactory.GetMethod(ai.CreateMethod, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                        if (create == null) throw new LtException(string.Format("{0} has no method {1}.", ai.ClassFactory.FullName, ai.CreateMethod));
                        try { made = create.Invoke(null, new object[] { current, context }); }
                        catch (TargetInvocationException e) { throw Unwrap(e); }
                        var obj = made as XmlObjectBase ?? ((XmlObjectInterface)made).GetBase();
                        Read(obj, current, context);
                        Set(m, target, made);
                        break;
                    case Kind.Untyped:
                        Set(m, target, new Element(current));
                        break;
                }
            }
            if (pos < children.Count)
                throw new LtValidationException(string.Format("The element '{0}' is not expected in element '{1}'.", children[pos].LocalName, where));
        }

        static XmlAttribute FindAttribute(XmlElement element, string name, string ns)
        {
            XmlAttribute a = element.Attributes[name, ns ?? ""];
            if (a == null && !string.IsNullOrEmpty(ns)) a = element.Attributes[name, ""];
            if (a == null && string.IsNullOrEmpty(ns) && element.NamespaceURI != "") a = element.Attributes[name, element.NamespaceURI];
            return a;
        }

        static string DefaultOf(Member m)
        {
            var p = m.Info as PrimitiveMemberInfoAttribute;
            if (p != null) return p.DefaultValue;
            var e = m.Info as EnumMemberInfoAttribute;
            return e == null ? null : e.DefaultValue;
        }

        static object AttributeValue(Member m, string text)
        {
            var p = m.Info as PrimitiveMemberInfoAttribute;
            if (p != null) return Conversions.FromString(text, m.Property.PropertyType, p.Conversion, p.Whitespace);
            var e = (EnumMemberInfoAttribute)m.Info;
            return InvokeConversion(e.Enumerations, e.FromStringMethod, text.Trim());
        }

        /// <summary>Creates the object for a class element (the xsi:type subclass when the element names one) and reads it.</summary>
        static XmlObjectBase ReadObject(Type declared, XmlElement element, string elementName, SerializationContext context)
        {
            Type type = declared;
            string xsiType = ClassFactoryHelper.GetElementType(element);
            if (xsiType != "")
            {
                Type sub = FindGeneratedType(declared, xsiType);
                if (sub != null) type = sub;
            }
            if (type.IsAbstract || type.IsInterface)
                throw new LtValidationException(string.Format("No class can be made for element '{0}' of type {1}.", element.LocalName, declared.Name));
            var obj = (XmlObjectBase)Activator.CreateInstance(type, new object[] { elementName });
            Read(obj, element, context);
            return obj;
        }

        /// <summary>The generated class named by an xsi:type that can stand where <paramref name="declared"/> is expected.</summary>
        public static Type FindGeneratedType(Type declared, string typeName)
        {
            foreach (Type t in declared.Assembly.GetTypes())
            {
                if (!declared.IsAssignableFrom(t) || t.IsAbstract) continue;
                var info = t.GetCustomAttribute<XmlObjectInfoAttribute>(false);
                if ((info != null && info.ElementName == typeName) || t.Name == typeName) return t;
            }
            return null;
        }

        // ================= writing =================

        public static XmlWriterSettings WriterSettings(bool includeDocHeader, Formatting formatting, Encoding encoding, EOLType eol)
        {
            return new XmlWriterSettings
            {
                OmitXmlDeclaration = !includeDocHeader,
                Indent = formatting == Formatting.Indented,
                IndentChars = "\t",
                NewLineChars = eol == EOLType.LF ? "\n" : "\r\n",
                NewLineHandling = NewLineHandling.Replace,
                Encoding = encoding,
            };
        }

        public static void WriteDocument(XmlObjectBase root, XmlWriter w, SerializationContext context)
        {
            w.WriteStartDocument();
            string ns = root.Namespace ?? "";
            var aliases = context.AllAliases().ToList();
            string prefix = aliases.Where(a => a.Value == ns).Select(a => a.Key).FirstOrDefault();
            if (prefix == null && ns != "") prefix = "ns";
            w.WriteStartElement(prefix ?? "", root.ElementName, ns);
            foreach (var a in aliases)
                if (a.Key != prefix)
                    w.WriteAttributeString("xmlns", a.Key, null, a.Value);
            WriteContent(root, w, context);
            w.WriteEndElement();
            w.WriteEndDocument();
        }

        static void WriteElement(XmlObjectBase obj, Type declared, string name, string ns, bool forceType, XmlWriter w, SerializationContext context)
        {
            w.WriteStartElement(name, ns ?? "");
            if (forceType || (context.WriteTypeAttribute && obj.GetType() != declared))
            {
                var info = obj.GetType().GetCustomAttribute<XmlObjectInfoAttribute>(false);
                string typeName = info != null ? info.ElementName : obj.GetType().Name;
                string typeNs = info != null ? info.Namespace : obj.Namespace;
                string p = w.LookupPrefix(typeNs ?? "");
                w.WriteAttributeString("type", ClassFactoryHelper.XsiNamespace, string.IsNullOrEmpty(p) ? typeName : p + ":" + typeName);
            }
            WriteContent(obj, w, context);
            w.WriteEndElement();
        }

        static void WriteContent(XmlObjectBase obj, XmlWriter w, SerializationContext context)
        {
            ClassMap map = MapOf(obj.GetType());
            foreach (Member m in map.Attributes)
            {
                if (!IsValid(m, obj)) continue;
                string text = ValueText(m, Get(m, obj));
                if (context.NoOptionalAttributeDefaultOutput && m.ValidProperty != null && DefaultOf(m) != null && DefaultOf(m) == text)
                    continue;
                if (string.IsNullOrEmpty(m.Ns)) w.WriteAttributeString(m.Name, text);
                else w.WriteAttributeString(m.Name, m.Ns, text);
            }
            if (map.Text != null)
                w.WriteString(Conversions.ToString(Get(map.Text, obj), map.Text.TextInfo.Conversion));
            foreach (Member m in map.Elements)
            {
                switch (m.Kind)
                {
                    case Kind.Primitive:
                    case Kind.Enum:
                        if (!IsValid(m, obj)) continue;
                        string text = ValueText(m, Get(m, obj));
                        if (!context.WriteDefaultElementValues && m.ValidProperty != null && DefaultOf(m) != null && DefaultOf(m) == text)
                            continue;
                        w.WriteElementString(m.Name, m.Ns, text);
                        break;
                    case Kind.Class:
                    case Kind.Abstract:
                        object v = Get(m, obj);
                        if (v == null)
                        {
                            if (m.Mandatory)
                                throw new LtValidationException(string.Format("The mandatory element '{0}' of '{1}' is not set.", m.Name, obj.ElementName));
                            continue;
                        }
                        var child = v as XmlObjectBase ?? ((XmlObjectInterface)v).GetBase();
                        WriteElement(child, m.Property.PropertyType, m.Name, m.Ns, m.Kind == Kind.Abstract, w, context);
                        break;
                    case Kind.Untyped:
                        var e = (Element)Get(m, obj);
                        if (e != null) e.XmlElement.WriteTo(w);
                        break;
                    case Kind.Collection:
                        var col = (IXmlTypeCollection)Get(m, obj);
                        for (int i = 0; i < col.Count; i++)
                        {
                            if (col.HoldsObjects)
                                WriteElement(col.ItemObject(i), col.ItemType, m.Name, m.Ns, false, w, context);
                            else
                                w.WriteElementString(m.Name, m.Ns, col.ItemText(i));
                        }
                        break;
                }
            }
        }

        static string ValueText(Member m, object value)
        {
            var p = m.Info as PrimitiveMemberInfoAttribute;
            if (p != null) return Conversions.ToString(value, p.Conversion);
            var e = (EnumMemberInfoAttribute)m.Info;
            return (string)InvokeConversion(e.Enumerations, e.ToStringMethod, value);
        }
    }
}
