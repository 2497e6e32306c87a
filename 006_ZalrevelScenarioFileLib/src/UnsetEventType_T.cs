/*
 * Stores the fields of the UnsetEventType element and sets up and copies them, while the property
 * accessors in the other half of the partial class read and write them. Most attributes pair a
 * value with an IsValid flag, and Init leaves those flags false, so their getters throw until a
 * value is assigned. Id and ShowMainEvent have no flag and are always readable. The four child
 * elements are object references, and null means the element is absent. Clone copies the fields
 * directly, bypassing undo tracking and change notification, and clones each child so the copy
 * shares none with the original.
 */
using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.Element, "UnsetEventType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public partial class UnsetEventType : XmlCommonBase, IEventType, IViewItemType
    {
        protected string		        m_Id;
        /// <summary>
        /// This is the flag for the field below. While it is false the Alias getter throws, and
        /// changing it through IsValidAlias resets the value to an empty string.
        /// </summary>
        protected bool			        m_IsValidAlias;
        protected string		        m_Alias;
        protected bool			        m_IsValidLang;
        protected string		        m_Lang;
        protected bool			        m_IsValidDescription;
        protected string		        m_Description;
        protected bool			        m_IsValidKey;
        protected uint			        m_Key;
        protected bool			        m_IsValidMediaFileName;
        protected string		        m_MediaFileName;
        protected bool			        m_IsValidMediaHeight;
        protected uint			        m_MediaHeight;
        protected bool			        m_IsValidMediaWidth;
        protected uint			        m_MediaWidth;
        /// <summary>
        /// These are the child element objects. Their setters keep the given instance without
        /// copying it and rename it to the property's element name.
        /// </summary>
        protected KeywordsType		        m_Keywords;
        protected RolesType		        m_Roles;
        protected InstructorPropertiesType	m_InstructorProperties;
        protected TranslatableStringType	m_LogMessage;
        protected bool			        m_ShowMainEvent;
        protected bool			        m_IsValidToggle;
        protected bool			        m_Toggle;

        public UnsetEventType()
        {
            _elementName = "UnsetEventType";
            Init();
        }

        public UnsetEventType( string elementName)
        {
            _elementName = elementName;
            Init();
        }

        protected override void Init()
        {
            Registration.iRegistrationIndicator	= 0;
            m_Id	= "";
            m_Alias	= "";
            m_IsValidAlias = false;
            m_Lang	= "";
            m_IsValidLang = false;
            m_Description	= "";
            m_IsValidDescription = false;
            m_Key	= 0;
            m_IsValidKey = false;
            m_MediaFileName	= "";
            m_IsValidMediaFileName = false;
            m_MediaHeight	= 0;
            m_IsValidMediaHeight = false;
            m_MediaWidth	= 0;
            m_IsValidMediaWidth = false;
            m_Keywords	= null;
            m_Roles	= null;
            m_InstructorProperties	= null;
            m_LogMessage	= null;
            m_ShowMainEvent	= false;
            // Toggle is the only flagged attribute that starts valid, because it has a default of
            // false; the other flags above start false.
            m_Toggle	= Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.normalize);
            m_IsValidToggle = true;			//Element has a default value
        }

        public override System.Object Clone()
        {
            UnsetEventType	clone;
            // The strings below are copied by reference, which causes no sharing problem because
            // strings are immutable.
            clone = new UnsetEventType(_elementName);
            clone.m_Id = m_Id;
            clone.m_Alias = m_Alias;
            clone.m_IsValidAlias = m_IsValidAlias;
            clone.m_Lang = m_Lang;
            clone.m_IsValidLang = m_IsValidLang;
            clone.m_Description = m_Description;
            clone.m_IsValidDescription = m_IsValidDescription;
            clone.m_Key = m_Key;
            clone.m_IsValidKey = m_IsValidKey;
            clone.m_MediaFileName = m_MediaFileName;
            clone.m_IsValidMediaFileName = m_IsValidMediaFileName;
            clone.m_MediaHeight = m_MediaHeight;
            clone.m_IsValidMediaHeight = m_IsValidMediaHeight;
            clone.m_MediaWidth = m_MediaWidth;
            clone.m_IsValidMediaWidth = m_IsValidMediaWidth;
            // Each child is reset to null and then cloned only when present, so a missing element
            // stays missing and a present one is copied rather than shared.
            clone.m_Keywords = null;
            if (m_Keywords != null)
                clone.m_Keywords = (KeywordsType)m_Keywords.Clone();
            clone.m_Roles = null;
            if (m_Roles != null)
                clone.m_Roles = (RolesType)m_Roles.Clone();
            clone.m_InstructorProperties = null;
            if (m_InstructorProperties != null)
                clone.m_InstructorProperties = (InstructorPropertiesType)m_InstructorProperties.Clone();
            clone.m_LogMessage = null;
            if (m_LogMessage != null)
                clone.m_LogMessage = (TranslatableStringType)m_LogMessage.Clone();
            clone.m_ShowMainEvent = m_ShowMainEvent;
            clone.m_Toggle = m_Toggle;
            clone.m_IsValidToggle = m_IsValidToggle;
            return clone;
        }

        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

    }
}
