using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{

	public partial class UnsetEventType
	{
		// Generate property methods
		// C3
		//************ BEGIN UNRESERVED REGION ***********

        [AttributeInfoPrimitive("Id", "http://www.zalrevel.com/Scenario",
                                Conversions.ConversionType.xs_string,
                                null,
                                WhitespaceUtils.WhitespaceRule.collapse,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  string Id
        {
                get {
				return m_Id;
				}

            // Id has no presence flag. It is always written and starts as an empty string.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
				value = WhitespaceUtils.Preserve(value);
				m_Id		= value;
				NotifyPropertyChanged("Id");
				}
        }


        [AttributeInfoPrimitive("Alias", "",
                                "IsValidAlias",
                                Conversions.ConversionType.xs_string,
                                null,
                                WhitespaceUtils.WhitespaceRule.collapse,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  string Alias
        {
                // Throws until Alias is assigned or IsValidAlias is set to true; an empty string
                // is still a present value.
                get {
				if (!m_IsValidAlias)
				    throw new LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
				return m_Alias;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Alias", m_Alias, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidAlias	= true;
				m_Alias		= value;
				NotifyPropertyChanged("Alias");
				}
        }

		// Property for attribute flag - InvalidAlias
		public bool IsValidAlias
			{
			get	{ 
				return m_IsValidAlias; 
				}
			// Clearing or restoring the flag always blanks the alias, so the old text is lost.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidAlias)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                m_Alias = "";
				m_IsValidAlias = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("Lang", "",
                                "IsValidLang",
                                Conversions.ConversionType.xs_string,
                                null,
                                WhitespaceUtils.WhitespaceRule.collapse,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  string Lang
        {
                get {
				if (!m_IsValidLang)
				    throw new LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
				return m_Lang;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Lang", m_Lang, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidLang	= true;
				m_Lang		= value;
				NotifyPropertyChanged("Lang");
				}
        }

		// Property for attribute flag - InvalidLang
		public bool IsValidLang
			{
			get	{ 
				return m_IsValidLang; 
				}
			// Clearing or restoring the flag blanks the language string.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidLang)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                m_Lang = "";
				m_IsValidLang = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("Description", "",
                                "IsValidDescription",
                                Conversions.ConversionType.xs_string,
                                null,
                                WhitespaceUtils.WhitespaceRule.collapse,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  string Description
        {
                get {
				if (!m_IsValidDescription)
				    throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
				return m_Description;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidDescription	= true;
				m_Description		= value;
				NotifyPropertyChanged("Description");
				}
        }

		// Property for attribute flag - InvalidDescription
		public bool IsValidDescription
			{
			get	{ 
				return m_IsValidDescription; 
				}
			// Clearing or restoring the flag blanks the description.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidDescription)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                m_Description = "";
				m_IsValidDescription = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("Key", "",
                                "IsValidKey",
                                Conversions.ConversionType.ui4,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  uint Key
        {
                // A key of 0 is a valid present value. Only the flag tells "absent" apart from 0.
                get {
				if (!m_IsValidKey)
				    throw new LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
				return m_Key;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Key", m_Key, value);
				m_IsValidKey	= true;
				m_Key		= value;
				NotifyPropertyChanged("Key");
				}
        }

		// Property for attribute flag - InvalidKey
		public bool IsValidKey
			{
			get	{ 
				return m_IsValidKey; 
				}
			// Clearing or restoring the flag resets the key to 0.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidKey)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_Key = Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidKey = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("MediaFileName", "",
                                "IsValidMediaFileName",
                                Conversions.ConversionType.xs_string,
                                null,
                                WhitespaceUtils.WhitespaceRule.collapse,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  string MediaFileName
        {
                get {
				if (!m_IsValidMediaFileName)
				    throw new LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
				return m_MediaFileName;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", m_MediaFileName, value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidMediaFileName	= true;
				m_MediaFileName		= value;
				NotifyPropertyChanged("MediaFileName");
				}
        }

		// Property for attribute flag - InvalidMediaFileName
		public bool IsValidMediaFileName
			{
			get	{ 
				return m_IsValidMediaFileName; 
				}
			// Clearing or restoring the flag blanks the media file name.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidMediaFileName)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                m_MediaFileName = "";
				m_IsValidMediaFileName = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("MediaHeight", "",
                                "IsValidMediaHeight",
                                Conversions.ConversionType.ui4,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public  uint MediaHeight
        {
                get {
				if (!m_IsValidMediaHeight)
				    throw new LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
				return m_MediaHeight;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", m_MediaHeight, value);
				m_IsValidMediaHeight	= true;
				m_MediaHeight		= value;
				NotifyPropertyChanged("MediaHeight");
				}
        }

		// Property for attribute flag - InvalidMediaHeight
		public bool IsValidMediaHeight
			{
			get	{ 
				return m_IsValidMediaHeight; 
				}
			// Clearing or restoring the flag resets the height to 0. Width has its own independent
			// flag.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidMediaHeight)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_MediaHeight = Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidMediaHeight = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("MediaWidth", "",
                                "IsValidMediaWidth",
                                Conversions.ConversionType.ui4,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public  uint MediaWidth
        {
                get {
				if (!m_IsValidMediaWidth)
				    throw new LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
				return m_MediaWidth;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", m_MediaWidth, value);
				m_IsValidMediaWidth	= true;
				m_MediaWidth		= value;
				NotifyPropertyChanged("MediaWidth");
				}
        }

		// Property for attribute flag - InvalidMediaWidth
		public bool IsValidMediaWidth
			{
			get	{ 
				return m_IsValidMediaWidth; 
				}
			// Clearing or restoring the flag resets the width to 0.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidMediaWidth)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_MediaWidth = Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidMediaWidth = value;
				}
			} // end bool property

		/*  Property methods for elements. Note that for single elements of standard
		    type there is no content ordering so no index number is passed to the 
		    generated code. For class type elements 'get' returns the actual object and
		    'set' does not copy but takes ownership of the raw object pointer.
		*/ 
        [ElementInfoSeqClsOpt("Keywords", "", XmlObjectBase.XmlElementType.Element, typeof(KeywordsType))]
        public KeywordsType Keywords
        {
                get {
				return m_Keywords;
				}

            // The assigned object is stored by reference, not copied, and SetElementName renames
            // it to "Keywords", so an instance shared with another parent is renamed there as
            // well.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", m_Keywords, value);
				// Null removes the optional element; no default object is created.
				if (value == null) {
					m_Keywords = null;
					// Do nothing Element is Optional with no default value
					} 
				else {
					SetElementName(value,"Keywords");
					m_Keywords = value;
				}
				NotifyPropertyChanged("Keywords");
				}
        }

        [ElementInfoSeqClsOpt("Roles", "", XmlObjectBase.XmlElementType.Element, typeof(RolesType))]
        public RolesType Roles
        {
                get {
				return m_Roles;
				}

            // Stores the caller's object by reference and renames it to "Roles"; null removes the
            // element.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Roles", m_Roles, value);
				if (value == null) {
					m_Roles = null;
					// Do nothing Element is Optional with no default value
					} 
				else {
					SetElementName(value,"Roles");
					m_Roles = value;
				}
				NotifyPropertyChanged("Roles");
				}
        }

        [ElementInfoSeqClsOpt("InstructorProperties", "", XmlObjectBase.XmlElementType.Element, typeof(InstructorPropertiesType))]
        public InstructorPropertiesType InstructorProperties
        {
                get {
				return m_InstructorProperties;
				}

            // Stores by reference and renames to "InstructorProperties"; null removes the element.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", m_InstructorProperties, value);
				if (value == null) {
					m_InstructorProperties = null;
					// Do nothing Element is Optional with no default value
					} 
				else {
					SetElementName(value,"InstructorProperties");
					m_InstructorProperties = value;
				}
				NotifyPropertyChanged("InstructorProperties");
				}
        }

        [ElementInfoSeqClsOpt("LogMessage", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
        public TranslatableStringType LogMessage
        {
                get {
				return m_LogMessage;
				}

            // Stores by reference and renames to "LogMessage"; null removes the element.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", m_LogMessage, value);
				if (value == null) {
					m_LogMessage = null;
					// Do nothing Element is Optional with no default value
					} 
				else {
					SetElementName(value,"LogMessage");
					m_LogMessage = value;
				}
				NotifyPropertyChanged("LogMessage");
				}
        }

        /// <summary>
        /// Has no presence flag, so it is always treated as present; it starts false.
        /// </summary>
        [AttributeInfoPrimitive("ShowMainEvent", "",
                                Conversions.ConversionType.xs_boolean,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public  bool ShowMainEvent
        {
                get {
				return m_ShowMainEvent;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowMainEvent", m_ShowMainEvent, value);
				m_ShowMainEvent		= value;
				NotifyPropertyChanged("ShowMainEvent");
				}
        }

        [AttributeInfoPrimitive("Toggle", "",
                                "IsValidToggle",
                                Conversions.ConversionType.xs_boolean,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
        public  bool Toggle
        {
                // Starts valid with the default false, so this throws only after IsValidToggle is
                // cleared explicitly.
                get {
				if (!m_IsValidToggle)
				    throw new LtInvalidStateException("The Property Toggle is not valid. Set ToggleValid = true");
				return m_Toggle;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Toggle", m_Toggle, value);
				m_IsValidToggle	= true;
				m_Toggle		= value;
				NotifyPropertyChanged("Toggle");
				}
        }

		// Property for attribute flag - InvalidToggle
		public bool IsValidToggle
			{
			get	{ 
				return m_IsValidToggle; 
				}
			// Clearing or restoring the flag resets the value to false.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidToggle)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_Toggle = Conversions.booleanFromString("false",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidToggle = value;
				}
			} // end bool property

		//************ END UNRESERVED REGION ***********


		// Generate other methods
		// C4
		//************ BEGIN UNRESERVED REGION ***********


		#region UNRESERVED_PROPERTIES_AND_METHODS

        public override string Namespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        public override XmlObjectBase GetBase()
        {
            return (XmlObjectBase)this;
        }
		#endregion

		#region REDEFINED_METHODS
		#endregion
		// FactorySupplementaryMethodsEnd
	} // End of UnsetEventType
}
