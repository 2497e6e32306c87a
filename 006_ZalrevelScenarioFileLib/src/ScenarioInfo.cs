using System;
using LiquidTechnologies.Runtime;
using base_type = System.String;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
    /// <summary>
    /// Holds the descriptive header of a scenario file. Optional attributes and the optional simple
    /// elements pair a value field with an IsValid flag, and their getters throw while the flag is
    /// false. Mandatory strings and optional child objects have no flag; for child objects, null
    /// means absent.
    /// </summary>
    [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "ScenarioInfo", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class ScenarioInfo : XmlCommonBase
    {
        // The field definitions. Use the properties below to access/set the fields.
		// Attribute Version (optional)
		protected bool m_IsValidVersion;
		protected uint m_Version;
		// Attribute EditorName (optional)
		protected bool m_IsValidEditorName;
		protected string m_EditorName;
		// Attribute EditorVersion (optional)
		protected string m_EditorVersion;
		// Attribute MinimumExecuterVersion (optional)
		protected uint m_MinimumExecuterVersion;
		// Attribute HasPatientDescription (optional)
		protected bool m_IsValidHasPatientDescription;
		protected bool m_HasPatientDescription;
		// Attribute ManualParameterSettingsAllowed (optional)
		protected Enumerations.YesNoMaybeEnum m_ManualParameterSettingsAllowed;
		protected bool m_IsValidManualParameterSettingsAllowed;
		// Attribute AnestethicLabel (optional)
		protected Enumerations.AnestethicLabelEnum m_AnestethicLabel;
		protected bool m_IsValidAnestethicLabel;
        // 'Body' element 'ScenarioType'
        protected string m_ScenarioType;
        // 'Body' element 'ShortDescription'
        protected TranslatableStringType m_ShortDescription;
        // 'Body' element 'ZalrevelEquipment'
        protected ZalrevelEquipmentType m_ZalrevelEquipment;
        // 'Body' element 'EquipmentCheckList'
        protected EquipmentCheckListType m_EquipmentCheckList;
        // 'Body' element 'LearningObjectives'
        protected LearningObjectivesType m_LearningObjectives;
        // 'Body' element 'ScenarioSetting'
        protected TranslatableStringType m_ScenarioSetting;
        // 'Body' element 'PreparationOfSimulator'
        protected TranslatableStringType m_PreparationOfSimulator;
        // 'Body' element 'DefaultLanguage'
        protected string m_DefaultLanguage;
        // 'Body' element 'AlternativeLanguage'
        protected XmlSimpleTypeCollection<base_type> m_AlternativeLanguageCol;
        // 'Body' element 'UsedRoles'
        protected RolesType m_UsedRoles;
        // 'Body' element 'TargetedManikin'
        protected string m_TargetedManikin;
        // 'Body' element 'AllowedManikins'
        protected NameListType m_AllowedManikins;
        // 'Body' element 'SupportedDevices'
        protected NameListType m_SupportedDevices;
        // 'Body' element 'EstimatedMinutesToRun'
        protected bool m_IsValidEstimatedMinutesToRun;
        protected BigInteger m_EstimatedMinutesToRun;
        // 'Body' element 'EstimatedMinutesToDebrief'
        protected bool m_IsValidEstimatedMinutesToDebrief;
        protected BigInteger m_EstimatedMinutesToDebrief;
        // 'Body' element 'Author'
        protected bool m_IsValidAuthor;
        protected string m_Author;
        // 'Body' element 'AuthorContactDetails'
        protected TranslatableStringType m_AuthorContactDetails;
        // 'Body' element 'VitalSigns'
        protected SingleValueResponsesType m_VitalSigns;
        // 'Body' element 'Configurations'
        protected SingleValueResponsesType m_Configurations;
        // 'Body' element 'ReporterRoles'
        protected ReporterRolesType m_ReporterRoles;

        /// <summary>
		/// Initializes a new instance of the ScenarioInfo class. Initializes the content to the default values
        /// Container for scenario file metadata.
        /// * Version is the version of the scenario file and defaults to 3. It has no relationship to the scenario software's version number.
        /// * EditorName explains which editor created the file, i.e. ScenarioEditor
        /// * EditorVersion holds the version of the editor
        /// * HasPatientDescription data exists, e.g. demographics or other descriptions of the patient in the scenario.
        /// * AnestethicLabel is used to indicate if the predecessor had the Anesthesia tab visible. It is not expected to be used in the newer software version.
        /// * ScenarioType is the type of scenario being authored.
        /// * ShortDescription is a highlevel overview of the scenario.
        /// * ZalrevelEquipment describes the equipment that is used in the scenario.
        /// * EquipmentCheckList is used to document to the user checklist of items that need to be prepared before using a device
        /// * LearningObjectives describes the learning objectives of scenario
        /// * ScenarioSetting describes the setting and context of the scenario
        /// * PreparationOfSimulator is a description of things to do to prepare the simulator, for instance from an off state.
        /// * DefaultLanguage states in which language the data of the file is authored in.
        /// * AlternativeLanguage is a list of other languages that the data is available in.
        /// * UsedRoles is a list of roles created in the scenario.
        /// * TargetedManikin is a String stating the shortname of the manikin that the scenario is intended for.
        /// * AllowedManikins is a String list of manikins for which the scenario would also be used.
        /// * SupportedDevices is a String list of devices and other addons that the scenario is targeted for
        /// * EstimatedMinutesToRun is a numerical value of how many minutes in total it takes to run the scenario
        /// * EstimatedMinutesToDebrief is a numerical value of how many minutes it takes to debrief the scenario
        /// * Author states who created the scenario data in this file
        /// * AuthorContactDetails is a localized string that users of the editor can use to contact the author.
        /// * VitalSigns are very simple single valued overwrites to the default values.
        /// * Configurations are very simple single valued overwrites to the default values.
        /// * ReporterRoles is an extension capability added for reporting
        /// </summary>
        public ScenarioInfo()
        {
            // The default tag is "ScenarioInfo". Init runs after the name is set and leaves the
            // name unchanged.
            _elementName = "ScenarioInfo";
            Init();
        }

        /// <summary>
        /// Initializes a new instance of the ScenarioInfo class with a specified element (tag) name The content is initialized to the default values
        /// </summary>
        public ScenarioInfo(string elementName)
        {
            // Lets the same content be written under a different tag. Clone relies on this to keep
            // the tag of the original.
            _elementName = elementName;
            Init();
        }

        /// <summary>
        /// Initializes the content of this object to the default values
        /// </summary>
        protected override void Init()
        {
            // This runs on every construction, including the one made inside Clone.
            Registration.iRegistrationIndicator = 0;
			// The default "3" must stay equal to the default given in the Version attribute
			// declaration, because IsValidVersion resets to the same string.
			m_Version = Conversions.ui4FromString("3", WhitespaceUtils.WhitespaceRule.Collapse);
			// Version, HasPatientDescription, ManualParameterSettingsAllowed and AnestethicLabel
			// start out as set, so a new object reports them with their defaults. EditorName, the
			// two estimates and Author start out unset, and reading them before assignment throws.
			m_IsValidVersion = true;
			m_EditorName = "";
			m_IsValidEditorName = false;
			// EditorVersion and MinimumExecuterVersion have no IsValid flag. Their empty string
			// and 0 are ordinary values that are always readable.
			m_EditorVersion = "";
			m_MinimumExecuterVersion = 0;
			// The default "false" is parsed the same way the HasPatientDescription attribute's
			// default is declared, and IsValidHasPatientDescription resets to the same value.
			m_HasPatientDescription = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidHasPatientDescription = true;
			// YES must match the "YES" default in the ManualParameterSettingsAllowed attribute
			// declaration and the reset in its IsValid setter.
			m_ManualParameterSettingsAllowed = Enumerations.YesNoMaybeEnum.YES;
			m_IsValidManualParameterSettingsAllowed = true;
			// AGT must match the "AGT" default in the AnestethicLabel attribute declaration and
			// the reset in its IsValid setter.
			m_AnestethicLabel = Enumerations.AnestethicLabelEnum.AGT;
			m_IsValidAnestethicLabel = true;
            // ScenarioType, DefaultLanguage and TargetedManikin are mandatory elements with no
            // flag, so they start as empty strings rather than unset.
            m_ScenarioType = "";
            m_ShortDescription = null;
            m_ZalrevelEquipment = null;
            m_EquipmentCheckList = null;
            m_LearningObjectives = null;
            m_ScenarioSetting = null;
            m_PreparationOfSimulator = null;
            m_DefaultLanguage = "";
            // The collection is created once here and exposed only through a getter. Callers
            // change languages in place and never replace the list.
            m_AlternativeLanguageCol = new XmlSimpleTypeCollection<base_type>("AlternativeLanguage", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.NameString, 0, -1, null, WhitespaceUtils.WhitespaceRule.Preserve, new PrimitiveRestrictions(String.Empty, -1, -1, String.Empty, String.Empty, String.Empty, String.Empty, -1, -1, -1));
            m_UsedRoles = null;
            m_TargetedManikin = "";
            m_AllowedManikins = null;
            m_SupportedDevices = null;
            // The zero is only a placeholder while the flag is false; the getter refuses to return
            // it.
            m_EstimatedMinutesToRun = (BigInteger)0;
            m_IsValidEstimatedMinutesToRun = false;
            m_EstimatedMinutesToDebrief = (BigInteger)0;
            m_IsValidEstimatedMinutesToDebrief = false;
            m_Author = "";
            m_IsValidAuthor = false;
            m_AuthorContactDetails = null;
            m_VitalSigns = null;
            m_Configurations = null;
            m_ReporterRoles = null;
        }

        /// <summary>
		/// Creates a copy of this object.
		/// </summary>
		/// <returns>A deep copy of this object</returns>
		public override object Clone()
		{
			// The copy is created through the constructor, so Init runs first. Its
			// AlternativeLanguage collection starts as a new, empty collection, and the loop below
			// appends to that collection rather than to this object's one. Passing _elementName
			// keeps a renamed instance's tag in the copy.
			ScenarioInfo copy = new ScenarioInfo(_elementName);
			// Value fields and their IsValid flags are copied together, so an unset optional value
			// stays unset in the copy rather than becoming readable.
			copy.m_Version = m_Version;
			copy.m_IsValidVersion = m_IsValidVersion;
			copy.m_EditorName = m_EditorName;
			copy.m_IsValidEditorName = m_IsValidEditorName;
			copy.m_EditorVersion = m_EditorVersion;
			copy.m_MinimumExecuterVersion = m_MinimumExecuterVersion;
			copy.m_HasPatientDescription = m_HasPatientDescription;
			copy.m_IsValidHasPatientDescription = m_IsValidHasPatientDescription;
			copy.m_ManualParameterSettingsAllowed = m_ManualParameterSettingsAllowed;
			copy.m_IsValidManualParameterSettingsAllowed = m_IsValidManualParameterSettingsAllowed;
			copy.m_AnestethicLabel = m_AnestethicLabel;
			copy.m_IsValidAnestethicLabel = m_IsValidAnestethicLabel;
			copy.m_ScenarioType = m_ScenarioType;
            // Each child object is reset to null and cloned only when present, so an absent
            // element stays absent in the copy. The copy never shares a child instance with the
            // original.
            copy.m_ShortDescription = null;
            if (m_ShortDescription != null) copy.m_ShortDescription = (TranslatableStringType)m_ShortDescription.Clone();
            copy.m_ZalrevelEquipment = null;
            if (m_ZalrevelEquipment != null) copy.m_ZalrevelEquipment = (ZalrevelEquipmentType)m_ZalrevelEquipment.Clone();
            copy.m_EquipmentCheckList = null;
            if (m_EquipmentCheckList != null) copy.m_EquipmentCheckList = (EquipmentCheckListType)m_EquipmentCheckList.Clone();
            copy.m_LearningObjectives = null;
            if (m_LearningObjectives != null) copy.m_LearningObjectives = (LearningObjectivesType)m_LearningObjectives.Clone();
            copy.m_ScenarioSetting = null;
            if (m_ScenarioSetting != null) copy.m_ScenarioSetting = (TranslatableStringType)m_ScenarioSetting.Clone();
            copy.m_PreparationOfSimulator = null;
            if (m_PreparationOfSimulator != null) copy.m_PreparationOfSimulator = (TranslatableStringType)m_PreparationOfSimulator.Clone();
            copy.m_DefaultLanguage = m_DefaultLanguage;
            // Each item is added one at a time into the copy's own collection, so later edits to
            // either list do not affect the other. Strings are immutable, so sharing the items
            // themselves is harmless.
            foreach(base_type baseItem in m_AlternativeLanguageCol)
                copy.m_AlternativeLanguageCol.Add(baseItem);
            copy.m_UsedRoles = null;
            if (m_UsedRoles != null) copy.m_UsedRoles = (RolesType)m_UsedRoles.Clone();
            copy.m_TargetedManikin = m_TargetedManikin;
            copy.m_AllowedManikins = null;
            if (m_AllowedManikins != null) copy.m_AllowedManikins = (NameListType)m_AllowedManikins.Clone();
            copy.m_SupportedDevices = null;
            if (m_SupportedDevices != null) copy.m_SupportedDevices = (NameListType)m_SupportedDevices.Clone();
            copy.m_EstimatedMinutesToRun = m_EstimatedMinutesToRun;
            copy.m_IsValidEstimatedMinutesToRun = m_IsValidEstimatedMinutesToRun;
            copy.m_EstimatedMinutesToDebrief = m_EstimatedMinutesToDebrief;
            copy.m_IsValidEstimatedMinutesToDebrief = m_IsValidEstimatedMinutesToDebrief;
            copy.m_Author = m_Author;
            copy.m_IsValidAuthor = m_IsValidAuthor;
            copy.m_AuthorContactDetails = null;
            if (m_AuthorContactDetails != null) copy.m_AuthorContactDetails = (TranslatableStringType)m_AuthorContactDetails.Clone();
            copy.m_VitalSigns = null;
            if (m_VitalSigns != null) copy.m_VitalSigns = (SingleValueResponsesType)m_VitalSigns.Clone();
            copy.m_Configurations = null;
            if (m_Configurations != null) copy.m_Configurations = (SingleValueResponsesType)m_Configurations.Clone();
            copy.m_ReporterRoles = null;
            if (m_ReporterRoles != null) copy.m_ReporterRoles = (ReporterRolesType)m_ReporterRoles.Clone();
			return copy;
		}

        /// <summary>
        /// Returns the namespace of this object
        /// </summary>
        protected override string TargetNamespace
        {
            get
            {
				// This namespace string is repeated in the class attribute, in every member
				// attribute and in Namespace. Changing one without the others would split elements
				// across namespaces.
				return "http://www.zalrevel.com/Scenario";
            }
        }

// Attribute property definitions.

		/// <summary>
		/// Gets or sets the Version attribute (optional)
		/// </summary>
		[AttributeInfoPrimitive("Version", "http://www.zalrevel.com/Scenario", "IsValidVersion", Conversions.ConversionType.UInt32, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "3")]
		public uint Version
		{
			get
			{
				// Reading an unset optional value throws instead of returning the placeholder, so
				// callers should check IsValidVersion first.
				if (!m_IsValidVersion)
					throw new LtInvalidStateException("The Property Version is not valid. Set VersionValid = true");
				return m_Version;
			}
			set
			{
				// The undo entry is recorded before the field is overwritten, so the current
				// m_Version is captured as the old value. Moving this call below the assignment
				// would make the old and new values identical.
				UndoManagerAccess.UndoManager.OnChanged(this, "Version", m_Version, value);
				// Assigning any value, including the default 3, marks the attribute as set.
				m_IsValidVersion = true;
				m_Version = value;
				NotifyPropertyChanged("Version");
			}
		}

		/// <summary>
		/// Gets or sets whether the Version is valid (set)
		/// </summary>
		public bool IsValidVersion 
		{
			get { return m_IsValidVersion; }
			set
			{
				// The value is reset to its default whenever the flag changes in either direction.
				// Turning the flag back on therefore gives "3", not the earlier value. This setter
				// records no undo entry and sends no change notification.
				if (value != m_IsValidVersion)
				{
					m_Version = Conversions.ui4FromString("3", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidVersion = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the EditorName attribute (optional)
		/// </summary>
		[AttributeInfoPrimitive("EditorName", "http://www.zalrevel.com/Scenario", "IsValidEditorName", Conversions.ConversionType.NameString, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string EditorName
		{
			get
			{
				if (!m_IsValidEditorName)
					throw new LtInvalidStateException("The Property EditorName is not valid. Set EditorNameValid = true");
				return m_EditorName;
			}
			set
			{
				// The undo entry receives the raw incoming value, before WhitespaceUtils.Preserve
				// is applied to it.
				UndoManagerAccess.UndoManager.OnChanged(this, "EditorName", m_EditorName, value);
                value = WhitespaceUtils.Preserve(value);
				m_IsValidEditorName = true;
				m_EditorName = value;
				NotifyPropertyChanged("EditorName");
			}
		}

		/// <summary>
		/// Gets or sets whether the EditorName is valid (set)
		/// </summary>
		public bool IsValidEditorName 
		{
			get { return m_IsValidEditorName; }
			set
			{
				// Toggling clears the name to an empty string, so re-enabling the flag yields ""
				// and not the earlier name.
				if (value != m_IsValidEditorName)
				{
					m_EditorName = "";
					m_IsValidEditorName = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the EditorVersion attribute (optional)
		/// </summary>
		[AttributeInfoPrimitive("EditorVersion", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.NameString, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string EditorVersion
		{
			get
			{
				return m_EditorVersion;
			}
			set
			{
				// The undo entry holds the raw value, and the stored value goes through Preserve.
				UndoManagerAccess.UndoManager.OnChanged(this, "EditorVersion", m_EditorVersion, value);
                value = WhitespaceUtils.Preserve(value);
				m_EditorVersion = value;
				NotifyPropertyChanged("EditorVersion");
			}
		}

		/// <summary>
		/// Gets or sets the MinimumExecuterVersion attribute (optional)
		/// </summary>
		[AttributeInfoPrimitive("MinimumExecuterVersion", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.UInt32, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public uint MinimumExecuterVersion
		{
			get
			{
				return m_MinimumExecuterVersion;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MinimumExecuterVersion", m_MinimumExecuterVersion, value);
				// No flag is touched, so 0 and any assigned number are equally valid.
				m_MinimumExecuterVersion = value;
				NotifyPropertyChanged("MinimumExecuterVersion");
			}
		}

		/// <summary>
		/// Gets or sets the HasPatientDescription attribute (optional)
		/// </summary>
		[AttributeInfoPrimitive("HasPatientDescription", "http://www.zalrevel.com/Scenario", "IsValidHasPatientDescription", Conversions.ConversionType.Boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool HasPatientDescription
		{
			get
			{
				if (!m_IsValidHasPatientDescription)
					throw new LtInvalidStateException("The Property HasPatientDescription is not valid. Set HasPatientDescriptionValid = true");
				return m_HasPatientDescription;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "HasPatientDescription", m_HasPatientDescription, value);
				// Assigning false still marks the attribute as set. This differs from an unset
				// attribute, whose getter throws.
				m_IsValidHasPatientDescription = true;
				m_HasPatientDescription = value;
				NotifyPropertyChanged("HasPatientDescription");
			}
		}

		/// <summary>
		/// Gets or sets whether the HasPatientDescription is valid (set)
		/// </summary>
		public bool IsValidHasPatientDescription 
		{
			get { return m_IsValidHasPatientDescription; }
			set
			{
				if (value != m_IsValidHasPatientDescription)
				{
					m_HasPatientDescription = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidHasPatientDescription = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the ManualParameterSettingsAllowed attribute (optional)
		/// </summary>
		[AttributeInfoEnum("ManualParameterSettingsAllowed", "http://www.zalrevel.com/Scenario", "IsValidManualParameterSettingsAllowed", typeof(Enumerations), "YesNoMaybeEnumFromString", "YesNoMaybeEnumToString", "YES")]
		public Enumerations.YesNoMaybeEnum ManualParameterSettingsAllowed
		{
			get
			{
				if (!m_IsValidManualParameterSettingsAllowed)
					throw new LtInvalidStateException("The Property ManualParameterSettingsAllowed is not valid. Set ManualParameterSettingsAllowedValid = true");
				return m_ManualParameterSettingsAllowed;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ManualParameterSettingsAllowed", m_ManualParameterSettingsAllowed, value);
				// Here the value is stored before the flag is set, the reverse of Version's order.
				// Both happen before the notification, so listeners see a consistent state either
				// way.
				m_ManualParameterSettingsAllowed = value;
				m_IsValidManualParameterSettingsAllowed = true;
				NotifyPropertyChanged("ManualParameterSettingsAllowed");
			}
		}

		/// <summary>
		/// Gets or sets whether the ManualParameterSettingsAllowed is valid (set)
		/// </summary>
		public bool IsValidManualParameterSettingsAllowed 
		{
			get { return m_IsValidManualParameterSettingsAllowed; }
			set
			{
				if (value != m_IsValidManualParameterSettingsAllowed)
				{
					// Both enabling and disabling restore YES.
					m_ManualParameterSettingsAllowed = Enumerations.YesNoMaybeEnum.YES;
					m_IsValidManualParameterSettingsAllowed = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the AnestethicLabel attribute (optional)
		/// </summary>
		[AttributeInfoEnum("AnestethicLabel", "http://www.zalrevel.com/Scenario", "IsValidAnestethicLabel", typeof(Enumerations), "AnestethicLabelEnumFromString", "AnestethicLabelEnumToString", "AGT")]
		public Enumerations.AnestethicLabelEnum AnestethicLabel
		{
			get
			{
				if (!m_IsValidAnestethicLabel)
					throw new LtInvalidStateException("The Property AnestethicLabel is not valid. Set AnestethicLabelValid = true");
				return m_AnestethicLabel;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "AnestethicLabel", m_AnestethicLabel, value);
				m_AnestethicLabel = value;
				m_IsValidAnestethicLabel = true;
				NotifyPropertyChanged("AnestethicLabel");
			}
		}

		/// <summary>
		/// Gets or sets whether the AnestethicLabel is valid (set)
		/// </summary>
		public bool IsValidAnestethicLabel 
		{
			get { return m_IsValidAnestethicLabel; }
			set
			{
				if (value != m_IsValidAnestethicLabel)
				{
					// Both enabling and disabling restore AGT.
					m_AnestethicLabel = Enumerations.AnestethicLabelEnum.AGT;
					m_IsValidAnestethicLabel = value;
				}
			}
		}

    // Body element definitions.

        /// <summary>
        /// Gets or sets the ScenarioType element.
        /// </summary>
        [ElementInfoSeqPrimMnd("ScenarioType", "http://www.zalrevel.com/Scenario", null, Conversions.ConversionType.NameString, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string ScenarioType
        {
			get
			{
				return m_ScenarioType;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ScenarioType", m_ScenarioType, value);
                // ScenarioType has no IsValid flag. An empty string is written as an empty
                // element, not omitted.
                value = WhitespaceUtils.Preserve(value);
				m_ScenarioType = value;
				NotifyPropertyChanged("ScenarioType");
			}
        }

        /// <summary>
        /// Gets or sets the ShortDescription element.
        /// </summary>
        [ElementInfoSeqClsOpt("ShortDescription", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
        public TranslatableStringType ShortDescription
        {
			get
			{
				return m_ShortDescription;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ShortDescription", m_ShortDescription, value);
				// Assigning null removes the element. It is still recorded for undo and still
				// raises a change notification.
				if (value == null)
					m_ShortDescription = null;
				else
				{
					// Child objects are retagged with the property's name. TranslatableStringType
					// serves ShortDescription, ScenarioSetting, PreparationOfSimulator and
					// AuthorContactDetails, so the element tag comes from the property the object
					// is assigned to, not from its type.
					SetElementName(value, "ShortDescription");
					m_ShortDescription = value;
				}
				NotifyPropertyChanged("ShortDescription");
			}
        }

        /// <summary>
        /// Gets or sets the ZalrevelEquipment element.
        /// </summary>
        [ElementInfoSeqClsOpt("ZalrevelEquipment", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(ZalrevelEquipmentType))]
        public ZalrevelEquipmentType ZalrevelEquipment
        {
			get
			{
				return m_ZalrevelEquipment;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ZalrevelEquipment", m_ZalrevelEquipment, value);
				if (value == null)
					m_ZalrevelEquipment = null;
				else
				{
					SetElementName(value, "ZalrevelEquipment");
					m_ZalrevelEquipment = value;
				}
				NotifyPropertyChanged("ZalrevelEquipment");
			}
        }

        /// <summary>
        /// Gets or sets the EquipmentCheckList element.
        /// </summary>
        [ElementInfoSeqClsOpt("EquipmentCheckList", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(EquipmentCheckListType))]
        public EquipmentCheckListType EquipmentCheckList
        {
			get
			{
				return m_EquipmentCheckList;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EquipmentCheckList", m_EquipmentCheckList, value);
				if (value == null)
					m_EquipmentCheckList = null;
				else
				{
					SetElementName(value, "EquipmentCheckList");
					m_EquipmentCheckList = value;
				}
				NotifyPropertyChanged("EquipmentCheckList");
			}
        }

        /// <summary>
        /// Gets or sets the LearningObjectives element.
        /// </summary>
        [ElementInfoSeqClsOpt("LearningObjectives", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(LearningObjectivesType))]
        public LearningObjectivesType LearningObjectives
        {
			get
			{
				return m_LearningObjectives;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "LearningObjectives", m_LearningObjectives, value);
				if (value == null)
					m_LearningObjectives = null;
				else
				{
					SetElementName(value, "LearningObjectives");
					m_LearningObjectives = value;
				}
				NotifyPropertyChanged("LearningObjectives");
			}
        }

        /// <summary>
        /// Gets or sets the ScenarioSetting element.
        /// </summary>
        [ElementInfoSeqClsOpt("ScenarioSetting", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
        public TranslatableStringType ScenarioSetting
        {
			get
			{
				return m_ScenarioSetting;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ScenarioSetting", m_ScenarioSetting, value);
				if (value == null)
					m_ScenarioSetting = null;
				else
				{
					SetElementName(value, "ScenarioSetting");
					m_ScenarioSetting = value;
				}
				NotifyPropertyChanged("ScenarioSetting");
			}
        }

        /// <summary>
        /// Gets or sets the PreparationOfSimulator element.
        /// </summary>
        [ElementInfoSeqClsOpt("PreparationOfSimulator", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
        public TranslatableStringType PreparationOfSimulator
        {
			get
			{
				return m_PreparationOfSimulator;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "PreparationOfSimulator", m_PreparationOfSimulator, value);
				if (value == null)
					m_PreparationOfSimulator = null;
				else
				{
					SetElementName(value, "PreparationOfSimulator");
					m_PreparationOfSimulator = value;
				}
				NotifyPropertyChanged("PreparationOfSimulator");
			}
        }

        /// <summary>
        /// Gets or sets the DefaultLanguage element.
        /// </summary>
        [ElementInfoSeqPrimMnd("DefaultLanguage", "http://www.zalrevel.com/Scenario", null, Conversions.ConversionType.NameString, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string DefaultLanguage
        {
			get
			{
				return m_DefaultLanguage;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DefaultLanguage", m_DefaultLanguage, value);
                // DefaultLanguage behaves like ScenarioType: mandatory, always readable, and empty
                // until assigned.
                value = WhitespaceUtils.Preserve(value);
				m_DefaultLanguage = value;
				NotifyPropertyChanged("DefaultLanguage");
			}
        }

        /// <summary>
        /// Gets the collection of AlternativeLanguage elements
        /// </summary>
        [ElementInfoSeqPrimCol("AlternativeLanguage", "http://www.zalrevel.com/Scenario")]
        public XmlSimpleTypeCollection<base_type> AlternativeLanguageCol
        {
            // Only a getter exists, so the collection instance built in Init is the one serialized
            // and cloned for the object's lifetime.
            get
            {
                return m_AlternativeLanguageCol;
            }
        }

        /// <summary>
        /// Gets or sets the UsedRoles element.
        /// </summary>
        [ElementInfoSeqClsOpt("UsedRoles", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(RolesType))]
        public RolesType UsedRoles
        {
			get
			{
				return m_UsedRoles;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "UsedRoles", m_UsedRoles, value);
				if (value == null)
					m_UsedRoles = null;
				else
				{
					SetElementName(value, "UsedRoles");
					m_UsedRoles = value;
				}
				NotifyPropertyChanged("UsedRoles");
			}
        }

        /// <summary>
        /// Gets or sets the TargetedManikin element.
        /// </summary>
        [ElementInfoSeqPrimMnd("TargetedManikin", "http://www.zalrevel.com/Scenario", null, Conversions.ConversionType.NameString, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string TargetedManikin
        {
			get
			{
				return m_TargetedManikin;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TargetedManikin", m_TargetedManikin, value);
                // TargetedManikin is mandatory like DefaultLanguage, so the empty default is still
                // emitted.
                value = WhitespaceUtils.Preserve(value);
				m_TargetedManikin = value;
				NotifyPropertyChanged("TargetedManikin");
			}
        }

        /// <summary>
        /// Gets or sets the AllowedManikins element.
        /// </summary>
        [ElementInfoSeqClsOpt("AllowedManikins", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(NameListType))]
        public NameListType AllowedManikins
        {
			get
			{
				return m_AllowedManikins;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "AllowedManikins", m_AllowedManikins, value);
				if (value == null)
					m_AllowedManikins = null;
				else
				{
					SetElementName(value, "AllowedManikins");
					m_AllowedManikins = value;
				}
				NotifyPropertyChanged("AllowedManikins");
			}
        }

        /// <summary>
        /// Gets or sets the SupportedDevices element.
        /// </summary>
        [ElementInfoSeqClsOpt("SupportedDevices", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(NameListType))]
        public NameListType SupportedDevices
        {
			get
			{
				return m_SupportedDevices;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "SupportedDevices", m_SupportedDevices, value);
				if (value == null)
					m_SupportedDevices = null;
				else
				{
					SetElementName(value, "SupportedDevices");
					m_SupportedDevices = value;
				}
				NotifyPropertyChanged("SupportedDevices");
			}
        }

        /// <summary>
        /// Gets or sets the EstimatedMinutesToRun element.
        /// </summary>
        [ElementInfoSeqPrimOpt("EstimatedMinutesToRun", "http://www.zalrevel.com/Scenario", "IsValidEstimatedMinutesToRun", null, Conversions.ConversionType.Decimal, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public BigInteger EstimatedMinutesToRun
        {
			get
			{
				if (!m_IsValidEstimatedMinutesToRun)
					throw new LtInvalidStateException("The Property EstimatedMinutesToRun is not valid. Set EstimatedMinutesToRunValid = true");
				return m_EstimatedMinutesToRun;
			}
			set
			{
				// BigInteger allows estimates of any size, and there is no range check here.
				// Negative values are also stored unchanged.
				UndoManagerAccess.UndoManager.OnChanged(this, "EstimatedMinutesToRun", m_EstimatedMinutesToRun, value);
				m_IsValidEstimatedMinutesToRun = true;
				m_EstimatedMinutesToRun = value;
				NotifyPropertyChanged("EstimatedMinutesToRun");
			}
        }

		/// <summary>
		/// Gets or sets whether the EstimatedMinutesToRun is valid (set)
		/// </summary>
		public bool IsValidEstimatedMinutesToRun 
		{
			get { return m_IsValidEstimatedMinutesToRun; }
			set
			{
				// The estimate returns to zero on every change of the flag. Re-enabling reads as 0
				// minutes until a real value is assigned.
				if (value != m_IsValidEstimatedMinutesToRun)
				{
					m_EstimatedMinutesToRun = (BigInteger)0;
					m_IsValidEstimatedMinutesToRun = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the EstimatedMinutesToDebrief element.
        /// </summary>
        [ElementInfoSeqPrimOpt("EstimatedMinutesToDebrief", "http://www.zalrevel.com/Scenario", "IsValidEstimatedMinutesToDebrief", null, Conversions.ConversionType.Decimal, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public BigInteger EstimatedMinutesToDebrief
        {
			get
			{
				if (!m_IsValidEstimatedMinutesToDebrief)
					throw new LtInvalidStateException("The Property EstimatedMinutesToDebrief is not valid. Set EstimatedMinutesToDebriefValid = true");
				return m_EstimatedMinutesToDebrief;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EstimatedMinutesToDebrief", m_EstimatedMinutesToDebrief, value);
				m_IsValidEstimatedMinutesToDebrief = true;
				m_EstimatedMinutesToDebrief = value;
				NotifyPropertyChanged("EstimatedMinutesToDebrief");
			}
        }

		/// <summary>
		/// Gets or sets whether the EstimatedMinutesToDebrief is valid (set)
		/// </summary>
		public bool IsValidEstimatedMinutesToDebrief 
		{
			get { return m_IsValidEstimatedMinutesToDebrief; }
			set
			{
				if (value != m_IsValidEstimatedMinutesToDebrief)
				{
					// As with EstimatedMinutesToRun, re-enabling the flag reads as 0 minutes.
					m_EstimatedMinutesToDebrief = (BigInteger)0;
					m_IsValidEstimatedMinutesToDebrief = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the Author element.
        /// </summary>
        [ElementInfoSeqPrimOpt("Author", "http://www.zalrevel.com/Scenario", "IsValidAuthor", null, Conversions.ConversionType.NameString, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Author
        {
			get
			{
				if (!m_IsValidAuthor)
					throw new LtInvalidStateException("The Property Author is not valid. Set AuthorValid = true");
				return m_Author;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Author", m_Author, value);
                // Preserve is applied after the undo entry is recorded and before storage, so the
                // stored author may differ from what undo holds.
                value = WhitespaceUtils.Preserve(value);
				m_IsValidAuthor = true;
				m_Author = value;
				NotifyPropertyChanged("Author");
			}
        }

		/// <summary>
		/// Gets or sets whether the Author is valid (set)
		/// </summary>
		public bool IsValidAuthor 
		{
			get { return m_IsValidAuthor; }
			set
			{
				// Disabling or re-enabling clears the author to an empty string.
				if (value != m_IsValidAuthor)
				{
					m_Author = "";
					m_IsValidAuthor = value;
				}
			}
		}

        /// <summary>
        /// Gets or sets the AuthorContactDetails element.
        /// </summary>
        [ElementInfoSeqClsOpt("AuthorContactDetails", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
        public TranslatableStringType AuthorContactDetails
        {
			get
			{
				return m_AuthorContactDetails;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "AuthorContactDetails", m_AuthorContactDetails, value);
				if (value == null)
					m_AuthorContactDetails = null;
				else
				{
					SetElementName(value, "AuthorContactDetails");
					m_AuthorContactDetails = value;
				}
				NotifyPropertyChanged("AuthorContactDetails");
			}
        }

        /// <summary>
        /// Gets or sets the VitalSigns element.
        /// </summary>
        [ElementInfoSeqClsOpt("VitalSigns", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(SingleValueResponsesType))]
        public SingleValueResponsesType VitalSigns
        {
			get
			{
				return m_VitalSigns;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "VitalSigns", m_VitalSigns, value);
				if (value == null)
					m_VitalSigns = null;
				else
				{
					SetElementName(value, "VitalSigns");
					m_VitalSigns = value;
				}
				NotifyPropertyChanged("VitalSigns");
			}
        }

        /// <summary>
        /// Gets or sets the Configurations element.
        /// </summary>
        [ElementInfoSeqClsOpt("Configurations", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(SingleValueResponsesType))]
        public SingleValueResponsesType Configurations
        {
			get
			{
				return m_Configurations;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Configurations", m_Configurations, value);
				if (value == null)
					m_Configurations = null;
				else
				{
					SetElementName(value, "Configurations");
					m_Configurations = value;
				}
				NotifyPropertyChanged("Configurations");
			}
        }

        /// <summary>
        /// Gets or sets the ReporterRoles element.
        /// </summary>
        [ElementInfoSeqClsOpt("ReporterRoles", "http://www.zalrevel.com/Scenario", XmlObjectBase.XmlElementType.Element, typeof(ReporterRolesType))]
        public ReporterRolesType ReporterRoles
        {
			get
			{
				return m_ReporterRoles;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ReporterRoles", m_ReporterRoles, value);
				if (value == null)
					m_ReporterRoles = null;
				else
				{
					SetElementName(value, "ReporterRoles");
					m_ReporterRoles = value;
				}
				NotifyPropertyChanged("ReporterRoles");
			}
        }

        /// <summary>
        /// Gets the target namespace of this object.
        /// </summary>
        public override string  Namespace
        {
            get
            {
                // Must match TargetNamespace and the namespace in the attributes.
                return "http://www.zalrevel.com/Scenario";
            }
        }

        /// <summary>
        /// Returns the XmlObjectBase representation of this object
        /// </summary>
        /// <returns>The XmlObjectBase representation of this object</returns>
        public override XmlObjectBase GetBase()
        {
            // The object is its own XmlObjectBase, so no wrapper is created.
            return this;
        }
    }
}
