// Stand-in for the LiquidTechnologies.Runtime XML data-binding runtime: the attributes with which
// the generated classes describe their XML form. The reader and writer (Internal/XmlBinder.cs)
// work from these by reflection. Constructor forms are the ones the generated files use.
using System;

namespace LiquidTechnologies.Runtime
{
    /// <summary>Class level: element name and namespace of the type, and whether its children form a sequence or a choice.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class XmlObjectInfoAttribute : Attribute
    {
        public XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType groupType, XmlObjectBase.XmlElementType elementType,
            string elementName, string namespaceUri, bool isElement, bool isAbstract, bool isMixed)
        {
            GroupType = groupType;
            ElementName = elementName;
            Namespace = namespaceUri;
        }

        public XmlObjectBase.XmlElementGroupType GroupType { get; private set; }
        public string ElementName { get; private set; }
        public string Namespace { get; private set; }
    }

    /// <summary>Restrictions (facets) of a primitive value; not checked.</summary>
    public class PrimitiveRestrictions
    {
        public PrimitiveRestrictions(string pattern, long minLength, long maxLength, string minInclusive, string maxInclusive,
            string minExclusive, string maxExclusive, long totalDigits, long fractionDigits, long length)
        {
        }
    }

    /// <summary>Common part of every member attribute: the XML name and namespace ("" = unqualified).</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public abstract class MemberInfoAttribute : Attribute
    {
        protected MemberInfoAttribute(string name, string namespaceUri, string validPropertyName)
        {
            Name = name;
            Namespace = namespaceUri ?? "";
            ValidPropertyName = string.IsNullOrEmpty(validPropertyName) ? null : validPropertyName;
        }

        public string Name { get; private set; }
        public string Namespace { get; private set; }
        /// <summary>Name of the IsValidXxx property of an optional value, else null.</summary>
        public string ValidPropertyName { get; private set; }
    }

    /// <summary>Member attribute that carries a primitive value's conversion, whitespace rule and default.</summary>
    public abstract class PrimitiveMemberInfoAttribute : MemberInfoAttribute
    {
        protected PrimitiveMemberInfoAttribute(string name, string namespaceUri, string validPropertyName,
            Conversions.ConversionType conversion, string dateFormat, WhitespaceUtils.WhitespaceRule whitespace,
            string pattern, long minLength, long maxLength, string minInclusive, string maxInclusive,
            string minExclusive, string maxExclusive, long totalDigits, long fractionDigits, long length, string defaultValue)
            : base(name, namespaceUri, validPropertyName)
        {
            Conversion = conversion;
            Whitespace = whitespace;
            DefaultValue = defaultValue;
        }

        public Conversions.ConversionType Conversion { get; private set; }
        public WhitespaceUtils.WhitespaceRule Whitespace { get; private set; }
        public string DefaultValue { get; private set; }
    }

    /// <summary>Member attribute of an enum value, converted through the named XxxFromString / XxxToString methods.</summary>
    public abstract class EnumMemberInfoAttribute : MemberInfoAttribute
    {
        protected EnumMemberInfoAttribute(string name, string namespaceUri, string validPropertyName,
            Type enumerations, string fromStringMethod, string toStringMethod, string defaultValue)
            : base(name, namespaceUri, validPropertyName)
        {
            Enumerations = enumerations;
            FromStringMethod = fromStringMethod;
            ToStringMethod = toStringMethod;
            DefaultValue = defaultValue;
        }

        public Type Enumerations { get; private set; }
        public string FromStringMethod { get; private set; }
        public string ToStringMethod { get; private set; }
        public string DefaultValue { get; private set; }
    }

    /// <summary>An XML attribute holding a primitive value; mandatory or (with its IsValid property) optional.</summary>
    public class AttributeInfoPrimitiveAttribute : PrimitiveMemberInfoAttribute
    {
        public AttributeInfoPrimitiveAttribute(string name, string namespaceUri, Conversions.ConversionType conversion,
            string dateFormat, WhitespaceUtils.WhitespaceRule whitespace, string pattern, long minLength, long maxLength,
            string minInclusive, string maxInclusive, string minExclusive, string maxExclusive,
            long totalDigits, long fractionDigits, long length, string defaultValue)
            : base(name, namespaceUri, null, conversion, dateFormat, whitespace, pattern, minLength, maxLength, minInclusive,
                maxInclusive, minExclusive, maxExclusive, totalDigits, fractionDigits, length, defaultValue) { }

        public AttributeInfoPrimitiveAttribute(string name, string namespaceUri, string validPropertyName, Conversions.ConversionType conversion,
            string dateFormat, WhitespaceUtils.WhitespaceRule whitespace, string pattern, long minLength, long maxLength,
            string minInclusive, string maxInclusive, string minExclusive, string maxExclusive,
            long totalDigits, long fractionDigits, long length, string defaultValue)
            : base(name, namespaceUri, validPropertyName, conversion, dateFormat, whitespace, pattern, minLength, maxLength, minInclusive,
                maxInclusive, minExclusive, maxExclusive, totalDigits, fractionDigits, length, defaultValue) { }
    }

    /// <summary>An XML attribute holding an enum value.</summary>
    public class AttributeInfoEnumAttribute : EnumMemberInfoAttribute
    {
        public AttributeInfoEnumAttribute(string name, string namespaceUri, Type enumerations, string fromStringMethod,
            string toStringMethod, string defaultValue)
            : base(name, namespaceUri, null, enumerations, fromStringMethod, toStringMethod, defaultValue) { }

        public AttributeInfoEnumAttribute(string name, string namespaceUri, string validPropertyName, Type enumerations,
            string fromStringMethod, string toStringMethod, string defaultValue)
            : base(name, namespaceUri, validPropertyName, enumerations, fromStringMethod, toStringMethod, defaultValue) { }
    }

    /// <summary>The text content of an element with simple content.</summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true)]
    public class PrimitiveValueInfoAttribute : Attribute
    {
        public PrimitiveValueInfoAttribute(Conversions.ConversionType conversion, string dateFormat, WhitespaceUtils.WhitespaceRule whitespace,
            string pattern, long minLength, long maxLength, string minInclusive, string maxInclusive,
            string minExclusive, string maxExclusive, long totalDigits, long fractionDigits, long length)
        {
            Conversion = conversion;
            Whitespace = whitespace;
        }

        public Conversions.ConversionType Conversion { get; private set; }
        public WhitespaceUtils.WhitespaceRule Whitespace { get; private set; }
    }

    /// <summary>Mandatory child element with a primitive value.</summary>
    public class ElementInfoSeqPrimMndAttribute : PrimitiveMemberInfoAttribute
    {
        public ElementInfoSeqPrimMndAttribute(string name, string namespaceUri, string validPropertyName, Conversions.ConversionType conversion,
            string dateFormat, WhitespaceUtils.WhitespaceRule whitespace, string pattern, long minLength, long maxLength,
            string minInclusive, string maxInclusive, string minExclusive, string maxExclusive,
            long totalDigits, long fractionDigits, long length, string defaultValue)
            : base(name, namespaceUri, null, conversion, dateFormat, whitespace, pattern, minLength, maxLength, minInclusive,
                maxInclusive, minExclusive, maxExclusive, totalDigits, fractionDigits, length, defaultValue) { }
    }

    /// <summary>Optional child element with a primitive value and an IsValid property.</summary>
    public class ElementInfoSeqPrimOptAttribute : PrimitiveMemberInfoAttribute
    {
        public ElementInfoSeqPrimOptAttribute(string name, string namespaceUri, string validPropertyName, string unused,
            Conversions.ConversionType conversion, string dateFormat, WhitespaceUtils.WhitespaceRule whitespace, string pattern,
            long minLength, long maxLength, string minInclusive, string maxInclusive, string minExclusive, string maxExclusive,
            long totalDigits, long fractionDigits, long length, string defaultValue)
            : base(name, namespaceUri, validPropertyName, conversion, dateFormat, whitespace, pattern, minLength, maxLength, minInclusive,
                maxInclusive, minExclusive, maxExclusive, totalDigits, fractionDigits, length, defaultValue) { }
    }

    /// <summary>Repeated child element with primitive values; the collection holds the conversion.</summary>
    public class ElementInfoSeqPrimColAttribute : MemberInfoAttribute
    {
        public ElementInfoSeqPrimColAttribute(string name, string namespaceUri) : base(name, namespaceUri, null) { }
    }

    /// <summary>Mandatory child element with an enum value.</summary>
    public class ElementInfoSeqEnumMndAttribute : EnumMemberInfoAttribute
    {
        public ElementInfoSeqEnumMndAttribute(string name, string namespaceUri, string validPropertyName, Type enumerations,
            string fromStringMethod, string toStringMethod, string defaultValue)
            : base(name, namespaceUri, null, enumerations, fromStringMethod, toStringMethod, defaultValue) { }
    }

    /// <summary>Optional child element with an enum value and an IsValid property.</summary>
    public class ElementInfoSeqEnumOptAttribute : EnumMemberInfoAttribute
    {
        public ElementInfoSeqEnumOptAttribute(string name, string namespaceUri, string validPropertyName, string unused,
            Type enumerations, string fromStringMethod, string toStringMethod, string defaultValue)
            : base(name, namespaceUri, validPropertyName, enumerations, fromStringMethod, toStringMethod, defaultValue) { }
    }

    /// <summary>Repeated child element with enum values; the collection holds the conversion.</summary>
    public class ElementInfoSeqEnumColAttribute : MemberInfoAttribute
    {
        public ElementInfoSeqEnumColAttribute(string name, string namespaceUri) : base(name, namespaceUri, null) { }
    }

    /// <summary>Child element of a class type; mandatory, optional (null when absent) or in a choice.</summary>
    public abstract class ClassMemberInfoAttribute : MemberInfoAttribute
    {
        protected ClassMemberInfoAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type memberType)
            : base(name, namespaceUri, null)
        {
            MemberType = memberType;
        }

        public Type MemberType { get; private set; }
    }

    public class ElementInfoSeqClsMndAttribute : ClassMemberInfoAttribute
    {
        public ElementInfoSeqClsMndAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type memberType, bool createdByInit)
            : base(name, namespaceUri, elementType, memberType) { }
    }

    public class ElementInfoSeqClsOptAttribute : ClassMemberInfoAttribute
    {
        public ElementInfoSeqClsOptAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type memberType)
            : base(name, namespaceUri, elementType, memberType) { }
    }

    public class ElementInfoChoiceClsOptAttribute : ClassMemberInfoAttribute
    {
        public ElementInfoChoiceClsOptAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type memberType)
            : base(name, namespaceUri, elementType, memberType) { }
    }

    /// <summary>Repeated child element of a class type; the item class comes from the collection.</summary>
    public class ElementInfoSeqClsColAttribute : MemberInfoAttribute
    {
        public ElementInfoSeqClsColAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType)
            : base(name, namespaceUri, null) { }
    }

    /// <summary>Element of an abstract type: its object is made by the named static method of the class factory.</summary>
    public abstract class AbstractMemberInfoAttribute : ClassMemberInfoAttribute
    {
        protected AbstractMemberInfoAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type classFactory, string createMethod)
            : base(name, namespaceUri, elementType, null)
        {
            ClassFactory = classFactory;
            CreateMethod = createMethod;
        }

        public Type ClassFactory { get; private set; }
        public string CreateMethod { get; private set; }
    }

    public class ElementInfoSeqAbsClsOptAttribute : AbstractMemberInfoAttribute
    {
        public ElementInfoSeqAbsClsOptAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type classFactory, string createMethod)
            : base(name, namespaceUri, elementType, classFactory, createMethod) { }
    }

    public class ElementInfoChoiceAbsClsOptAttribute : AbstractMemberInfoAttribute
    {
        public ElementInfoChoiceAbsClsOptAttribute(string name, string namespaceUri, XmlObjectBase.XmlElementType elementType, Type classFactory, string createMethod)
            : base(name, namespaceUri, elementType, classFactory, createMethod) { }
    }

    /// <summary>Optional wildcard element (xs:any), held as an untyped <see cref="Element"/>.</summary>
    public class ElementInfoSeqUntpdOptAttribute : MemberInfoAttribute
    {
        public ElementInfoSeqUntpdOptAttribute(string name, string namespaceUri, string allowedNamespaces, string targetNamespace)
            : base(name, namespaceUri, null)
        {
        }
    }
}
