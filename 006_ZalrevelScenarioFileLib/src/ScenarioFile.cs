/*
 * Defines the root scenario record: a schema version, an optional monitor layout name, four
 * boolean switches, one enum setting, the storage id of the element where execution starts, and
 * six optional child sections (handlers, event views, user variables, designer layout, initial
 * event values and input dialogs). Both constructors set the element name and then call Init,
 * which writes the defaults. Clone constructs a fresh instance and copies every field,
 * deep-cloning each non-null section. Optional attributes keep a value beside an IsValid flag, and
 * reading one whose flag is false throws. Data setters report the old and new values to the shared
 * undo manager before storing and raise a property-change notification afterwards.
 */
namespace Zalrevel.ScenarioFileLib
{
    using Zalrevel.ScenarioFile;
    using LiquidTechnologies.Runtime;
    using System;

    /// <summary>
    /// Root element type; it inherits common XML behaviour from XmlCommonBase.
    /// </summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "ScenarioFile", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class ScenarioFile : XmlCommonBase
    {
        /// <summary>
        /// Uses ScenarioFile as the element name; the overload below accepts another name, and
        /// Clone uses it to keep the source's name.
        /// </summary>
        public ScenarioFile()
        {
            this._elementName = "ScenarioFile";
            this.Init();
        }

        public ScenarioFile(string elementName)
        {
            this._elementName = elementName;
            this.Init();
        }

        /// <summary>
        /// Version starts at 8 and valid, so a new file reports 8 without any assignment.
        /// MonitorLayout is the only attribute that starts invalid, so reading it before assigning
        /// throws. AutoPerfusionHandling defaults to true, the other three booleans to false, and
        /// UseVocalSoundLogic to USE_LEGACY.
        /// </summary>
        protected override void Init()
        {
            // Writes zero to a shared static on every construction, including the one inside
            // Clone.
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_Version = Conversions.ui4FromString("8", WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidVersion = true;
            this.m_MonitorLayout = "";
            this.m_IsValidMonitorLayout = false;
            this.m_AutoPerfusionHandling = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidAutoPerfusionHandling = true;
            this.m_UsingStrictLegacyConversion = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidUsingStrictLegacyConversion = true;
            this.m_AutoAirwayHandling = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidAutoAirwayHandling = true;
            this.m_UseNewPulseLogic = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidUseNewPulseLogic = true;
            this.m_UseVocalSoundLogic = global::Zalrevel.ScenarioFileLib.Enumerations.UsageEnum.USE_LEGACY;
            this.m_IsValidUseVocalSoundLogic = true;
            // Mandatory element with no validity flag; a new file carries 0 until a start element
            // id is assigned.
            this.m_StartExecutionElementStorageId = 0;
            // All six sections start null, meaning they are absent from the file.
            this.m_Handlers = null;
            this.m_EventViews = null;
            this.m_UserDefinedVariables = null;
            this.m_DesignerLayout = null;
            this.m_InitialEventValues = null;
            this.m_InputDialogs = null;
        }

        /// <summary>
        /// The new instance passes through Init first, and every line below overwrites those
        /// defaults, so the copy matches the source including its validity flags. Each non-null
        /// section is cloned through its own Clone, so the copy's subtree is independent and later
        /// edits to one file do not show in the other.
        /// </summary>
        public override object Clone()
        {
            ScenarioFile file = new ScenarioFile(this._elementName);
            file.m_Version = this.m_Version;
            file.m_IsValidVersion = this.m_IsValidVersion;
            file.m_MonitorLayout = this.m_MonitorLayout;
            file.m_IsValidMonitorLayout = this.m_IsValidMonitorLayout;
            file.m_AutoPerfusionHandling = this.m_AutoPerfusionHandling;
            file.m_IsValidAutoPerfusionHandling = this.m_IsValidAutoPerfusionHandling;
            file.m_UsingStrictLegacyConversion = this.m_UsingStrictLegacyConversion;
            file.m_IsValidUsingStrictLegacyConversion = this.m_IsValidUsingStrictLegacyConversion;
            file.m_AutoAirwayHandling = this.m_AutoAirwayHandling;
            file.m_IsValidAutoAirwayHandling = this.m_IsValidAutoAirwayHandling;
            file.m_UseNewPulseLogic = this.m_UseNewPulseLogic;
            file.m_IsValidUseNewPulseLogic = this.m_IsValidUseNewPulseLogic;
            file.m_UseVocalSoundLogic = this.m_UseVocalSoundLogic;
            file.m_IsValidUseVocalSoundLogic = this.m_IsValidUseVocalSoundLogic;
            file.m_StartExecutionElementStorageId = this.m_StartExecutionElementStorageId;
            file.m_Handlers = null;
            if (this.m_Handlers != null)
            {
                file.m_Handlers = (HandlersType) ((XmlObjectBase) this.m_Handlers).Clone();
            }
            file.m_EventViews = null;
            if (this.m_EventViews != null)
            {
                file.m_EventViews = (EventViewsType) ((XmlObjectBase) this.m_EventViews).Clone();
            }
            file.m_UserDefinedVariables = null;
            if (this.m_UserDefinedVariables != null)
            {
                file.m_UserDefinedVariables = (VariableDefinitionsType) ((XmlObjectBase) this.m_UserDefinedVariables).Clone();
            }
            file.m_DesignerLayout = null;
            if (this.m_DesignerLayout != null)
            {
                file.m_DesignerLayout = (ElementLayoutsType) ((XmlObjectBase) this.m_DesignerLayout).Clone();
            }
            file.m_InitialEventValues = null;
            if (this.m_InitialEventValues != null)
            {
                file.m_InitialEventValues = (InitialEventValuesType) ((XmlObjectBase) this.m_InitialEventValues).Clone();
            }
            file.m_InputDialogs = null;
            if (this.m_InputDialogs != null)
            {
                file.m_InputDialogs = (InputDialogsType) ((XmlObjectBase) this.m_InputDialogs).Clone();
            }
            return file;
        }

        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        /// <summary>
        /// The metadata declares an unsigned int conversion with collapse whitespace and the
        /// default "8", matching Init.
        /// </summary>
        [AttributeInfoPrimitive("Version", "", "IsValidVersion", Conversions.ConversionType.XmlUnsignedInt, null, WhitespaceUtils.WhitespaceRule.Collapse, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, "8")]
        public uint Version
        {
            get
            {
                // Throws LtInvalidStateException while the version is marked absent, rather than
                // returning the default.
                if (!this.m_IsValidVersion)
                {
                    throw new LtInvalidStateException("The Property Version is not valid. Set VersionValid = true");
                }
                return this.m_Version;
            }
            set
            {
                // The undo manager sees the previous number before the assignment. Any assignment
                // then marks the version present.
                UndoManagerAccess.UndoManager.OnChanged(this, "Version", this.m_Version, value);
                this.m_IsValidVersion = true;
                this.m_Version = value;
                base.NotifyPropertyChanged("Version");
            }
        }

        public bool IsValidVersion
        {
            get
            {
                return this.m_IsValidVersion;
            }
            set
            {
                // Toggling resets the version to 8, not 0. A file set to 5, marked invalid and
                // then valid again, reads 8, while setting the flag to its current state keeps 5.
                // No undo step or notification is produced here.
                if (value != this.m_IsValidVersion)
                {
                    this.m_Version = Conversions.ui4FromString("8", WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidVersion = value;
                }
            }
        }

        /// <summary>
        /// Uses the XmlName conversion type with the Preserve whitespace rule, and starts invalid
        /// with no default value.
        /// </summary>
        [AttributeInfoPrimitive("MonitorLayout", "", "IsValidMonitorLayout", Conversions.ConversionType.XmlName, null, WhitespaceUtils.WhitespaceRule.Preserve, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, null)]
        public string MonitorLayout
        {
            get
            {
                if (!this.m_IsValidMonitorLayout)
                {
                    throw new LtInvalidStateException("The Property MonitorLayout is not valid. Set MonitorLayoutValid = true");
                }
                return this.m_MonitorLayout;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "MonitorLayout", this.m_MonitorLayout, value);
                // The raw string went to the undo manager, while the stored string is the one
                // returned by WhitespaceUtils.Preserve.
                value = WhitespaceUtils.Preserve(value);
                this.m_IsValidMonitorLayout = true;
                this.m_MonitorLayout = value;
                base.NotifyPropertyChanged("MonitorLayout");
            }
        }

        public bool IsValidMonitorLayout
        {
            get
            {
                return this.m_IsValidMonitorLayout;
            }
            set
            {
                // Toggling resets the layout to an empty string, so marking it valid without
                // assigning makes "" the present value.
                if (value != this.m_IsValidMonitorLayout)
                {
                    this.m_MonitorLayout = "";
                    this.m_IsValidMonitorLayout = value;
                }
            }
        }

        /// <summary>
        /// Boolean attribute whose default is true, the only one of the four switches that defaults
        /// that way.
        /// </summary>
        [AttributeInfoPrimitive("AutoPerfusionHandling", "", "IsValidAutoPerfusionHandling", Conversions.ConversionType.XmlBoolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, "true")]
        public bool AutoPerfusionHandling
        {
            get
            {
                if (!this.m_IsValidAutoPerfusionHandling)
                {
                    throw new LtInvalidStateException("The Property AutoPerfusionHandling is not valid. Set AutoPerfusionHandlingValid = true");
                }
                return this.m_AutoPerfusionHandling;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "AutoPerfusionHandling", this.m_AutoPerfusionHandling, value);
                this.m_IsValidAutoPerfusionHandling = true;
                this.m_AutoPerfusionHandling = value;
                base.NotifyPropertyChanged("AutoPerfusionHandling");
            }
        }

        public bool IsValidAutoPerfusionHandling
        {
            get
            {
                return this.m_IsValidAutoPerfusionHandling;
            }
            set
            {
                // Toggling resets the value to true, so a stored false is lost when the flag is
                // cleared and then set again.
                if (value != this.m_IsValidAutoPerfusionHandling)
                {
                    this.m_AutoPerfusionHandling = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidAutoPerfusionHandling = value;
                }
            }
        }

        /// <summary>
        /// Defaults to false, both in Init and in the metadata.
        /// </summary>
        [AttributeInfoPrimitive("UsingStrictLegacyConversion", "", "IsValidUsingStrictLegacyConversion", Conversions.ConversionType.XmlBoolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, "false")]
        public bool UsingStrictLegacyConversion
        {
            get
            {
                if (!this.m_IsValidUsingStrictLegacyConversion)
                {
                    throw new LtInvalidStateException("The Property UsingStrictLegacyConversion is not valid. Set UsingStrictLegacyConversionValid = true");
                }
                return this.m_UsingStrictLegacyConversion;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "UsingStrictLegacyConversion", this.m_UsingStrictLegacyConversion, value);
                this.m_IsValidUsingStrictLegacyConversion = true;
                this.m_UsingStrictLegacyConversion = value;
                base.NotifyPropertyChanged("UsingStrictLegacyConversion");
            }
        }

        public bool IsValidUsingStrictLegacyConversion
        {
            get
            {
                return this.m_IsValidUsingStrictLegacyConversion;
            }
            set
            {
                // Toggling resets the value to false whether the flag is being set or cleared.
                if (value != this.m_IsValidUsingStrictLegacyConversion)
                {
                    this.m_UsingStrictLegacyConversion = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidUsingStrictLegacyConversion = value;
                }
            }
        }

        [AttributeInfoPrimitive("AutoAirwayHandling", "", "IsValidAutoAirwayHandling", Conversions.ConversionType.XmlBoolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, "false")]
        public bool AutoAirwayHandling
        {
            get
            {
                if (!this.m_IsValidAutoAirwayHandling)
                {
                    throw new LtInvalidStateException("The Property AutoAirwayHandling is not valid. Set AutoAirwayHandlingValid = true");
                }
                return this.m_AutoAirwayHandling;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "AutoAirwayHandling", this.m_AutoAirwayHandling, value);
                this.m_IsValidAutoAirwayHandling = true;
                this.m_AutoAirwayHandling = value;
                base.NotifyPropertyChanged("AutoAirwayHandling");
            }
        }

        public bool IsValidAutoAirwayHandling
        {
            get
            {
                return this.m_IsValidAutoAirwayHandling;
            }
            set
            {
                // Toggling resets the value to false, the same default that Init writes.
                if (value != this.m_IsValidAutoAirwayHandling)
                {
                    this.m_AutoAirwayHandling = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidAutoAirwayHandling = value;
                }
            }
        }

        /// <summary>
        /// Defaults to false and has its own validity flag, independent of the other switches.
        /// </summary>
        [AttributeInfoPrimitive("UseNewPulseLogic", "", "IsValidUseNewPulseLogic", Conversions.ConversionType.XmlBoolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, "false")]
        public bool UseNewPulseLogic
        {
            get
            {
                if (!this.m_IsValidUseNewPulseLogic)
                {
                    throw new LtInvalidStateException("The Property UseNewPulseLogic is not valid. Set UseNewPulseLogicValid = true");
                }
                return this.m_UseNewPulseLogic;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "UseNewPulseLogic", this.m_UseNewPulseLogic, value);
                this.m_IsValidUseNewPulseLogic = true;
                this.m_UseNewPulseLogic = value;
                base.NotifyPropertyChanged("UseNewPulseLogic");
            }
        }

        public bool IsValidUseNewPulseLogic
        {
            get
            {
                return this.m_IsValidUseNewPulseLogic;
            }
            set
            {
                if (value != this.m_IsValidUseNewPulseLogic)
                {
                    this.m_UseNewPulseLogic = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidUseNewPulseLogic = value;
                }
            }
        }

        /// <summary>
        /// The metadata names the Enumerations converters for UsageEnum and the default USE_LEGACY.
        /// </summary>
        [AttributeInfoEnum("UseVocalSoundLogic", "", "IsValidUseVocalSoundLogic", typeof(Enumerations), "UsageEnumFromString", "UsageEnumToString", "USE_LEGACY")]
        public global::Zalrevel.ScenarioFileLib.Enumerations.UsageEnum UseVocalSoundLogic
        {
            get
            {
                if (!this.m_IsValidUseVocalSoundLogic)
                {
                    throw new LtInvalidStateException("The Property UseVocalSoundLogic is not valid. Set UseVocalSoundLogicValid = true");
                }
                return this.m_UseVocalSoundLogic;
            }
            set
            {
                // The value is stored before the flag is set, and both are updated before the
                // notification is raised.
                UndoManagerAccess.UndoManager.OnChanged(this, "UseVocalSoundLogic", this.m_UseVocalSoundLogic, value);
                this.m_UseVocalSoundLogic = value;
                this.m_IsValidUseVocalSoundLogic = true;
                base.NotifyPropertyChanged("UseVocalSoundLogic");
            }
        }

        public bool IsValidUseVocalSoundLogic
        {
            get
            {
                return this.m_IsValidUseVocalSoundLogic;
            }
            set
            {
                // Toggling resets the setting to USE_LEGACY.
                if (value != this.m_IsValidUseVocalSoundLogic)
                {
                    this.m_UseVocalSoundLogic = global::Zalrevel.ScenarioFileLib.Enumerations.UsageEnum.USE_LEGACY;
                    this.m_IsValidUseVocalSoundLogic = value;
                }
            }
        }

        /// <summary>
        /// Mandatory element, not an attribute, with no validity property; the getter never throws,
        /// and being unsigned it cannot hold a negative id.
        /// </summary>
        [ElementInfoSeqPrimMnd("StartExecutionElementStorageId", "", null, Conversions.ConversionType.XmlUnsignedInt, null, WhitespaceUtils.WhitespaceRule.Collapse, "", (long) -1, (long) -1, "", "", "", "", (long) -1, (long) -1, (long) -1, null)]
        public uint StartExecutionElementStorageId
        {
            get
            {
                return this.m_StartExecutionElementStorageId;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "StartExecutionElementStorageId", this.m_StartExecutionElementStorageId, value);
                this.m_StartExecutionElementStorageId = value;
                base.NotifyPropertyChanged("StartExecutionElementStorageId");
            }
        }

        /// <summary>
        /// Optional section whose getter returns null when absent.
        /// </summary>
        [ElementInfoSeqClsOpt("Handlers", "", XmlObjectBase.XmlElementType.Element, typeof(HandlersType))]
        public HandlersType Handlers
        {
            get
            {
                return this.m_Handlers;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Handlers", this.m_Handlers, value);
                // Null clears the section. A non-null value is first renamed Handlers through the
                // base SetElementName and then stored by reference, so the caller's object becomes
                // part of this file.
                if (value == null)
                {
                    this.m_Handlers = null;
                }
                else
                {
                    base.SetElementName(value, "Handlers");
                    this.m_Handlers = value;
                }
                base.NotifyPropertyChanged("Handlers");
            }
        }

        [ElementInfoSeqClsOpt("EventViews", "", XmlObjectBase.XmlElementType.Element, typeof(EventViewsType))]
        public EventViewsType EventViews
        {
            get
            {
                return this.m_EventViews;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "EventViews", this.m_EventViews, value);
                // Same pattern as Handlers, under the element name EventViews.
                if (value == null)
                {
                    this.m_EventViews = null;
                }
                else
                {
                    base.SetElementName(value, "EventViews");
                    this.m_EventViews = value;
                }
                base.NotifyPropertyChanged("EventViews");
            }
        }

        [ElementInfoSeqClsOpt("UserDefinedVariables", "", XmlObjectBase.XmlElementType.Element, typeof(VariableDefinitionsType))]
        public VariableDefinitionsType UserDefinedVariables
        {
            get
            {
                return this.m_UserDefinedVariables;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "UserDefinedVariables", this.m_UserDefinedVariables, value);
                // Null removes the variable section, and a non-null one is renamed
                // UserDefinedVariables before it is stored.
                if (value == null)
                {
                    this.m_UserDefinedVariables = null;
                }
                else
                {
                    base.SetElementName(value, "UserDefinedVariables");
                    this.m_UserDefinedVariables = value;
                }
                base.NotifyPropertyChanged("UserDefinedVariables");
            }
        }

        [ElementInfoSeqClsOpt("DesignerLayout", "", XmlObjectBase.XmlElementType.Element, typeof(ElementLayoutsType))]
        public ElementLayoutsType DesignerLayout
        {
            get
            {
                return this.m_DesignerLayout;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "DesignerLayout", this.m_DesignerLayout, value);
                // The layout section is renamed DesignerLayout, even though its type is
                // ElementLayoutsType.
                if (value == null)
                {
                    this.m_DesignerLayout = null;
                }
                else
                {
                    base.SetElementName(value, "DesignerLayout");
                    this.m_DesignerLayout = value;
                }
                base.NotifyPropertyChanged("DesignerLayout");
            }
        }

        [ElementInfoSeqClsOpt("InitialEventValues", "", XmlObjectBase.XmlElementType.Element, typeof(InitialEventValuesType))]
        public InitialEventValuesType InitialEventValues
        {
            get
            {
                return this.m_InitialEventValues;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "InitialEventValues", this.m_InitialEventValues, value);
                // Null removes the initial values, and a non-null section is renamed
                // InitialEventValues before it is stored.
                if (value == null)
                {
                    this.m_InitialEventValues = null;
                }
                else
                {
                    base.SetElementName(value, "InitialEventValues");
                    this.m_InitialEventValues = value;
                }
                base.NotifyPropertyChanged("InitialEventValues");
            }
        }

        [ElementInfoSeqClsOpt("InputDialogs", "", XmlObjectBase.XmlElementType.Element, typeof(InputDialogsType))]
        public InputDialogsType InputDialogs
        {
            get
            {
                return this.m_InputDialogs;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "InputDialogs", this.m_InputDialogs, value);
                // Null removes the dialogs, and a non-null section is renamed InputDialogs before
                // it is stored.
                if (value == null)
                {
                    this.m_InputDialogs = null;
                }
                else
                {
                    base.SetElementName(value, "InputDialogs");
                    this.m_InputDialogs = value;
                }
                base.NotifyPropertyChanged("InputDialogs");
            }
        }

        /// <summary>
        /// Returns the same fixed namespace string as TargetNamespace.
        /// </summary>
        public override string Namespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }

        /// <summary>
        /// Returns the instance itself as the runtime base type.
        /// </summary>
        public override XmlObjectBase GetBase()
        {
            return this;
        }

        /// <summary>
        /// Each optional attribute is a value field paired with an m_IsValid flag; the value only
        /// counts while its flag is true.
        /// </summary>
        protected bool m_IsValidVersion;
        protected uint m_Version;
        protected bool m_IsValidMonitorLayout;
        protected string m_MonitorLayout;
        protected bool m_IsValidAutoPerfusionHandling;
        protected bool m_AutoPerfusionHandling;
        protected bool m_IsValidUsingStrictLegacyConversion;
        protected bool m_UsingStrictLegacyConversion;
        protected bool m_IsValidAutoAirwayHandling;
        protected bool m_AutoAirwayHandling;
        protected bool m_IsValidUseNewPulseLogic;
        protected bool m_UseNewPulseLogic;
        protected global::Zalrevel.ScenarioFileLib.Enumerations.UsageEnum m_UseVocalSoundLogic;
        protected bool m_IsValidUseVocalSoundLogic;
        /// <summary>
        /// Holds the required start element id and has no flag, so it is always considered present.
        /// </summary>
        protected uint m_StartExecutionElementStorageId;
        /// <summary>
        /// Section references are owned by this file once assigned, and Clone deep-copies them.
        /// </summary>
        protected HandlersType m_Handlers;
        protected EventViewsType m_EventViews;
        protected VariableDefinitionsType m_UserDefinedVariables;
        protected ElementLayoutsType m_DesignerLayout;
        protected InitialEventValuesType m_InitialEventValues;
        protected InputDialogsType m_InputDialogs;
    }
}
