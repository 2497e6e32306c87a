/*
 * Defines three XML-bound classes for scenario files: a monitored-parameter record, a list of
 * names, and an OR condition over two terms. Each class keeps one protected field per element or
 * attribute. Each property setter first passes the old and new value to the shared undo manager,
 * then stores the value, then raises a change notification. Optional strings and attributes have a
 * separate IsValid flag that the getter checks before returning. Each constructor sets
 * _elementName and then calls Init, which fills the fields directly. Clone builds a new instance
 * under the same element name and copies or clones every field.
 */
namespace Zalrevel.ScenarioFileLib
{
    using System.ComponentModel;
    using LiquidTechnologies.Runtime;

    /// <summary>
    /// Describes one monitored parameter. Its mandatory items are the primary name, decimals, upper
    /// and lower limits and color. Its optional items are the title, secondary name, unit, on and
    /// off event strings, and an Alarms child. After Init, mandatory strings are empty and numbers
    /// are 0, so they can be read at once; the optional strings throw until they are given a value.
    /// </summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.None, "MonitorParameterType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class MonitorParameterType : Zalrevel.ScenarioFile.XmlCommonBase
    {
        /// <summary>
        /// Mandatory element, so it has no validity flag. The getter returns it without any check.
        /// </summary>
        protected string m_PrimaryVariableName;
        [ElementInfoSeqPrimMnd("PrimaryVariableName", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string PrimaryVariableName
        {
            set
            {
                // The undo manager is given the incoming value before whitespace handling and
                // before the field is overwritten, so it still receives the previous stored value.
                UndoManagerAccess.UndoManager.OnChanged(this, "PrimaryVariableName", this.m_PrimaryVariableName, value);
                // The Preserve rule matches the whitespace rule declared in the attribute above.
                value = WhitespaceUtils.Preserve(value);
                this.m_PrimaryVariableName = value;
                this.NotifyPropertyChanged("PrimaryVariableName");
            }
            get
            {
                return this.m_PrimaryVariableName;
            }
        }
        /// <summary>
        /// This flag pairs with m_Title; false means the optional Title element is absent. Init
        /// sets it false, so reading Title on a fresh instance throws until Title or IsValidTitle
        /// is set.
        /// </summary>
        protected bool m_IsValidTitle;
        protected string m_Title;
        /// <summary>
        /// The third attribute argument names IsValidTitle as the property that marks this optional
        /// element as present.
        /// </summary>
        [ElementInfoSeqPrimOpt("Title", "", "IsValidTitle", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Title
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Title", this.m_Title, value);
                value = WhitespaceUtils.Preserve(value);
                // Assigning any value, even an empty string, marks Title as present.
                this.m_IsValidTitle = true;
                this.m_Title = value;
                this.NotifyPropertyChanged("Title");
            }
            get
            {
                // An absent title is reported by an exception, not by null or an empty string, so
                // callers test IsValidTitle before reading.
                if (!this.m_IsValidTitle) throw new LtInvalidStateException("The Property Title is not valid. Set TitleValid = true");
                return this.m_Title;
            }
        }
        /// <summary>
        /// Flipping the flag in either direction resets the stored title to an empty string. For
        /// example, IsValidTitle = true on a fresh instance makes Title return an empty string.
        /// Assigning the current value changes nothing, so stored text survives. This setter makes
        /// no undo call and raises no notification.
        /// </summary>
        public bool IsValidTitle
        {
            set
            {
                if (value != this.m_IsValidTitle)
                {
                    this.m_Title = "";
                    this.m_IsValidTitle = value;
                }
            }
            get
            {
                return this.m_IsValidTitle;
            }
        }
        /// <summary>
        /// Presence flag for the optional secondary name; it follows the same rules as the title
        /// flag and starts false.
        /// </summary>
        protected bool m_IsValidSecondaryVariableName;
        protected string m_SecondaryVariableName;
        [ElementInfoSeqPrimOpt("SecondaryVariableName", "", "IsValidSecondaryVariableName", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string SecondaryVariableName
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SecondaryVariableName", this.m_SecondaryVariableName, value);
                value = WhitespaceUtils.Preserve(value);
                // Any assignment, including an empty string, marks the secondary name present.
                this.m_IsValidSecondaryVariableName = true;
                this.m_SecondaryVariableName = value;
                this.NotifyPropertyChanged("SecondaryVariableName");
            }
            get
            {
                // Throws while the flag is false, as Title does.
                if (!this.m_IsValidSecondaryVariableName) throw new LtInvalidStateException("The Property SecondaryVariableName is not valid. Set SecondaryVariableNameValid = true");
                return this.m_SecondaryVariableName;
            }
        }
        public bool IsValidSecondaryVariableName
        {
            set
            {
                // Only a real change of the flag clears the name to an empty string; setting true
                // twice keeps the stored name.
                if (value != this.m_IsValidSecondaryVariableName)
                {
                    this.m_SecondaryVariableName = "";
                    this.m_IsValidSecondaryVariableName = value;
                }
            }
            get
            {
                return this.m_IsValidSecondaryVariableName;
            }
        }
        /// <summary>
        /// Presence flag for the optional unit; it starts false in Init.
        /// </summary>
        protected bool m_IsValidUnit;
        protected string m_Unit;
        [ElementInfoSeqPrimOpt("Unit", "", "IsValidUnit", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Unit
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Unit", this.m_Unit, value);
                value = WhitespaceUtils.Preserve(value);
                // Setting a unit, even an empty one, makes the getter stop throwing.
                this.m_IsValidUnit = true;
                this.m_Unit = value;
                this.NotifyPropertyChanged("Unit");
            }
            get
            {
                if (!this.m_IsValidUnit) throw new LtInvalidStateException("The Property Unit is not valid. Set UnitValid = true");
                return this.m_Unit;
            }
        }
        public bool IsValidUnit
        {
            set
            {
                // A changed flag clears the unit text, so switching it off and back on does not
                // restore the previous unit.
                if (value != this.m_IsValidUnit)
                {
                    this.m_Unit = "";
                    this.m_IsValidUnit = value;
                }
            }
            get
            {
                return this.m_IsValidUnit;
            }
        }
        /// <summary>
        /// Mandatory numeric element. The setter has no whitespace step because the value already
        /// arrives as a uint.
        /// </summary>
        protected uint m_Decimals;
        [ElementInfoSeqPrimMnd("Decimals", "", null, Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint Decimals
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Decimals", this.m_Decimals, value);
                this.m_Decimals = value;
                this.NotifyPropertyChanged("Decimals");
            }
            get
            {
                return this.m_Decimals;
            }
        }
        /// <summary>
        /// The two limit setters do not compare with each other; each accepts any double
        /// independently, and Init starts both at 0.
        /// </summary>
        protected double m_UpperLimit;
        [ElementInfoSeqPrimMnd("UpperLimit", "", null, Conversions.ConversionType.type_r8, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public double UpperLimit
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "UpperLimit", this.m_UpperLimit, value);
                this.m_UpperLimit = value;
                this.NotifyPropertyChanged("UpperLimit");
            }
            get
            {
                return this.m_UpperLimit;
            }
        }
        protected double m_LowerLimit;
        [ElementInfoSeqPrimMnd("LowerLimit", "", null, Conversions.ConversionType.type_r8, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public double LowerLimit
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "LowerLimit", this.m_LowerLimit, value);
                this.m_LowerLimit = value;
                this.NotifyPropertyChanged("LowerLimit");
            }
            get
            {
                return this.m_LowerLimit;
            }
        }
        /// <summary>
        /// Mandatory string with no format check in the setter; any text is stored after whitespace
        /// handling.
        /// </summary>
        protected string m_Color;
        [ElementInfoSeqPrimMnd("Color", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Color
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Color", this.m_Color, value);
                value = WhitespaceUtils.Preserve(value);
                this.m_Color = value;
                this.NotifyPropertyChanged("Color");
            }
            get
            {
                return this.m_Color;
            }
        }
        /// <summary>
        /// Presence flag for the optional on-event text; it starts false, so OnEvent throws on a
        /// fresh instance.
        /// </summary>
        protected bool m_IsValidOnEvent;
        protected string m_OnEvent;
        [ElementInfoSeqPrimOpt("OnEvent", "", "IsValidOnEvent", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string OnEvent
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "OnEvent", this.m_OnEvent, value);
                value = WhitespaceUtils.Preserve(value);
                // The flag is set before the text is stored; both happen after the undo call.
                this.m_IsValidOnEvent = true;
                this.m_OnEvent = value;
                this.NotifyPropertyChanged("OnEvent");
            }
            get
            {
                if (!this.m_IsValidOnEvent) throw new LtInvalidStateException("The Property OnEvent is not valid. Set OnEventValid = true");
                return this.m_OnEvent;
            }
        }
        public bool IsValidOnEvent
        {
            set
            {
                // A changed flag resets the event text to an empty string.
                if (value != this.m_IsValidOnEvent)
                {
                    this.m_OnEvent = "";
                    this.m_IsValidOnEvent = value;
                }
            }
            get
            {
                return this.m_IsValidOnEvent;
            }
        }
        /// <summary>
        /// Presence flag for the optional off-event text, with the same rules as the on-event flag.
        /// </summary>
        protected bool m_IsValidOffEvent;
        protected string m_OffEvent;
        [ElementInfoSeqPrimOpt("OffEvent", "", "IsValidOffEvent", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string OffEvent
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "OffEvent", this.m_OffEvent, value);
                value = WhitespaceUtils.Preserve(value);
                this.m_IsValidOffEvent = true;
                this.m_OffEvent = value;
                this.NotifyPropertyChanged("OffEvent");
            }
            get
            {
                if (!this.m_IsValidOffEvent) throw new LtInvalidStateException("The Property OffEvent is not valid. Set OffEventValid = true");
                return this.m_OffEvent;
            }
        }
        public bool IsValidOffEvent
        {
            set
            {
                // As with OnEvent, only a change of the flag clears the stored text.
                if (value != this.m_IsValidOffEvent)
                {
                    this.m_OffEvent = "";
                    this.m_IsValidOffEvent = value;
                }
            }
            get
            {
                return this.m_IsValidOffEvent;
            }
        }
        /// <summary>
        /// Optional child object. Null means absent, so unlike the optional strings it needs no
        /// separate flag.
        /// </summary>
        protected AlarmType m_Alarms;
        [ElementInfoSeqClsOpt("Alarms", "", XmlObjectBase.XmlElementType.None, typeof(AlarmType))]
        public AlarmType Alarms
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Alarms", this.m_Alarms, value);
                // A null value clears the child and skips the renaming step.
                if (value == null)
                    this.m_Alarms = null;
                else
                {
                    // The incoming child is given the element name Alarms before it is stored,
                    // whatever name it was built with.
                    this.SetElementName(value, "Alarms");
                    this.m_Alarms = value;
                }
                this.NotifyPropertyChanged("Alarms");
            }
            get
            {
                return this.m_Alarms;
            }
        }
        /// <summary>
        /// Uses the type name as the element name; the string overload lets a parent place the
        /// object under another element name.
        /// </summary>
        public MonitorParameterType()
        {
            _elementName = "MonitorParameterType";
            this.Init();
        }
        public MonitorParameterType(string elementName)
        {
            _elementName = elementName;
            this.Init();
        }
        /// <summary>
        /// Writes the fields directly, so construction creates no undo entries and raises no change
        /// notifications.
        /// </summary>
        protected override void Init()
        {
            // Each call writes 0 to the shared static Registration.iRegistrationIndicator.
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_PrimaryVariableName = "";
            this.m_Title = "";
            this.m_IsValidTitle = false;
            this.m_SecondaryVariableName = "";
            this.m_IsValidSecondaryVariableName = false;
            this.m_Unit = "";
            this.m_IsValidUnit = false;
            this.m_Decimals = 0u;
            this.m_UpperLimit = 0;
            this.m_LowerLimit = 0;
            this.m_Color = "";
            this.m_OnEvent = "";
            this.m_IsValidOnEvent = false;
            this.m_OffEvent = "";
            this.m_IsValidOffEvent = false;
            this.m_Alarms = null;
        }
        /// <summary>
        /// Copies every field directly into a new instance with the same element name, with no undo
        /// call or notification. Strings and numbers are copied as values, and the Alarms child is
        /// cloned, so the copy owns its own child.
        /// </summary>
        public override object Clone()
        {
            MonitorParameterType dst = new MonitorParameterType(_elementName);
            dst.m_PrimaryVariableName = this.m_PrimaryVariableName;
            dst.m_Title = this.m_Title;
            dst.m_IsValidTitle = this.m_IsValidTitle;
            dst.m_SecondaryVariableName = this.m_SecondaryVariableName;
            dst.m_IsValidSecondaryVariableName = this.m_IsValidSecondaryVariableName;
            dst.m_Unit = this.m_Unit;
            dst.m_IsValidUnit = this.m_IsValidUnit;
            dst.m_Decimals = this.m_Decimals;
            dst.m_UpperLimit = this.m_UpperLimit;
            dst.m_LowerLimit = this.m_LowerLimit;
            dst.m_Color = this.m_Color;
            dst.m_OnEvent = this.m_OnEvent;
            dst.m_IsValidOnEvent = this.m_IsValidOnEvent;
            dst.m_OffEvent = this.m_OffEvent;
            dst.m_IsValidOffEvent = this.m_IsValidOffEvent;
            // The copy's Alarms is reset first and cloned only when present, so a null Alarms
            // stays null in the copy.
            dst.m_Alarms = null;
            if (this.m_Alarms != null) dst.m_Alarms = (AlarmType)((XmlObjectBase)this.m_Alarms).Clone();
            return dst;
        }
        /// <summary>
        /// TargetNamespace and Namespace return the same fixed namespace text.
        /// </summary>
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        public override string Namespace
        {
            get
            {
                return ("http://www.zalrevel.com/Scenario");
            }
        }
        /// <summary>
        /// Returns the instance itself as its XmlObjectBase.
        /// </summary>
        public override XmlObjectBase GetBase() { return this; }
    }

    /// <summary>
    /// Wraps a single repeating collection of Name strings, which is the whole content of this
    /// element.
    /// </summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.None, "NameListType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class NameListType : Zalrevel.ScenarioFile.XmlCommonBase
    {
        /// <summary>
        /// The collection is created in Init and exposed without a setter, so callers change names
        /// through the collection object itself.
        /// </summary>
        protected Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string> m_NameCol;
        [ElementInfoSeqPrimCol("Name", "http://www.zalrevel.com/Scenario")]
        public Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string> NameCol
        {
            get
            {
                return this.m_NameCol;
            }
        }
        public NameListType()
        {
            _elementName = "NameListType";
            this.Init();
        }
        public NameListType(string elementName)
        {
            _elementName = elementName;
            this.Init();
        }
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // The collection is built with the element name Name, string conversion and the
            // Preserve whitespace rule.
            this.m_NameCol = new Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string>("Name", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.type_string, 0, -1, null, WhitespaceUtils.WhitespaceRule.Preserve, new PrimitiveRestrictions("", -1, -1, "", "", "", "", -1, -1, -1));
            return;
        }
        /// <summary>
        /// Adds each string from the source collection, in order, to the fresh collection that the
        /// new instance's Init created. Later edits to either list therefore do not reach the
        /// other.
        /// </summary>
        public override object Clone()
        {
            NameListType dst = new NameListType(_elementName);
            foreach (string o in this.m_NameCol)
                dst.m_NameCol.Add(o);
            return dst;
        }
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        public override string Namespace
        {
            get
            {
                return ("http://www.zalrevel.com/Scenario");
            }
        }
        public override XmlObjectBase GetBase() { return this; }
    }

    /// <summary>
    /// Represents an OR of two condition terms, with optional Transition and
    /// NextExecutionElementStorageId attributes and optional Description and Response children; it
    /// also implements IConditionType. Unlike the optional strings of MonitorParameterType, both
    /// attributes are valid from construction.
    /// </summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.None, "OrConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class OrConditionType : Zalrevel.ScenarioFile.XmlCommonBase, IConditionType
    {
        /// <summary>
        /// Enum attribute. Its attribute declaration names the Enumerations conversion methods and
        /// NONE as the default text.
        /// </summary>
        protected Enumerations.TransitionEnum m_Transition;
        protected bool m_IsValidTransition;
        [AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]
        public Enumerations.TransitionEnum Transition
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Transition", this.m_Transition, value);
                this.m_Transition = value;
                // Storing any enum value, NONE included, marks the attribute present.
                this.m_IsValidTransition = true;
                this.NotifyPropertyChanged("Transition");
            }
            get
            {
                // Throws only after IsValidTransition has been set false, because Init starts the
                // flag true.
                if (!this.m_IsValidTransition) throw new LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
                return this.m_Transition;
            }
        }
        public bool IsValidTransition
        {
            set
            {
                // A changed flag resets Transition to NONE. For example, setting the flag false
                // and then true leaves NONE, not the earlier value.
                if (value != this.m_IsValidTransition)
                {
                    this.m_Transition = Enumerations.TransitionEnum.NONE;
                    this.m_IsValidTransition = value;
                }
            }
            get
            {
                return this.m_IsValidTransition;
            }
        }
        /// <summary>
        /// Presence flag for the id attribute; Init sets it true together with the value 0.
        /// </summary>
        protected bool m_IsValidNextExecutionElementStorageId;
        protected uint m_NextExecutionElementStorageId;
        [AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint NextExecutionElementStorageId
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", this.m_NextExecutionElementStorageId, value);
                // Any id, 0 included, marks the attribute present.
                this.m_IsValidNextExecutionElementStorageId = true;
                this.m_NextExecutionElementStorageId = value;
                this.NotifyPropertyChanged("NextExecutionElementStorageId");
            }
            get
            {
                if (!this.m_IsValidNextExecutionElementStorageId) throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
                return this.m_NextExecutionElementStorageId;
            }
        }
        public bool IsValidNextExecutionElementStorageId
        {
            set
            {
                if (value != this.m_IsValidNextExecutionElementStorageId)
                {
                    // The reset value is parsed from the text "0" with the Collapse rule, giving
                    // 0, the same start value Init uses and the attribute declares.
                    this.m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidNextExecutionElementStorageId = value;
                }
            }
            get
            {
                return this.m_IsValidNextExecutionElementStorageId;
            }
        }
        protected TranslatableStringType m_Description;
        [ElementInfoSeqClsOpt("Description", "", XmlObjectBase.XmlElementType.None, typeof(TranslatableStringType))]
        public TranslatableStringType Description
        {
            set
            {
                // Null removes the optional description. A non-null value is first given the
                // element name Description.
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
                if (value == null)
                    this.m_Description = null;
                else
                {
                    this.SetElementName(value, "Description");
                    this.m_Description = value;
                }
                this.NotifyPropertyChanged("Description");
            }
            get
            {
                return this.m_Description;
            }
        }
        /// <summary>
        /// Optional response group; null means absent, and Init starts it null.
        /// </summary>
        protected ResponseGroupType m_Response;
        [ElementInfoSeqClsOpt("Response", "", XmlObjectBase.XmlElementType.None, typeof(ResponseGroupType))]
        public ResponseGroupType Response
        {
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Response", this.m_Response, value);
                if (value == null)
                    this.m_Response = null;
                else
                {
                    this.SetElementName(value, "Response");
                    this.m_Response = value;
                }
                this.NotifyPropertyChanged("Response");
            }
            get
            {
                return this.m_Response;
            }
        }
        /// <summary>
        /// Mandatory operand. Init creates an AnyConditionType for it, so the getter returns a term
        /// on a fresh instance.
        /// </summary>
        protected AnyConditionType m_LeftTerm;
        [ElementInfoSeqClsMnd("LeftTerm", "", XmlObjectBase.XmlElementType.None, typeof(AnyConditionType), false)]
        public AnyConditionType LeftTerm
        {
            set
            {
                // The undo call runs before Throw_IfPropertyIsNull is given the value, so it
                // receives the change even when the value is null.
                UndoManagerAccess.UndoManager.OnChanged(this, "LeftTerm", this.m_LeftTerm, value);
                base.Throw_IfPropertyIsNull(value, "LeftTerm");
                // Renaming is skipped for null, so SetElementName is only handed a real term.
                if (value != null) this.SetElementName(value, "LeftTerm");
                this.m_LeftTerm = value;
                this.NotifyPropertyChanged("LeftTerm");
            }
            get
            {
                return this.m_LeftTerm;
            }
        }
        protected AnyConditionType m_RightTerm;
        [ElementInfoSeqClsMnd("RightTerm", "", XmlObjectBase.XmlElementType.None, typeof(AnyConditionType), false)]
        public AnyConditionType RightTerm
        {
            set
            {
                // Same order as LeftTerm: undo call, null check, rename, store, then notify.
                UndoManagerAccess.UndoManager.OnChanged(this, "RightTerm", this.m_RightTerm, value);
                base.Throw_IfPropertyIsNull(value, "RightTerm");
                if (value != null) this.SetElementName(value, "RightTerm");
                this.m_RightTerm = value;
                this.NotifyPropertyChanged("RightTerm");
            }
            get
            {
                return this.m_RightTerm;
            }
        }
        public OrConditionType()
        {
            _elementName = "OrConditionType";
            this.Init();
        }
        public OrConditionType(string elementName)
        {
            _elementName = elementName;
            this.Init();
        }
        /// <summary>
        /// Creates both mandatory terms under the names LeftTerm and RightTerm; Description and
        /// Response start absent.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_Transition = Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum.NONE;
            // Both attributes start present, Transition as NONE and the id as 0.
            this.m_IsValidTransition = true;
            this.m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidNextExecutionElementStorageId = true;
            this.m_Description = null;
            this.m_Response = null;
            this.m_LeftTerm = new AnyConditionType("LeftTerm");
            this.m_RightTerm = new AnyConditionType("RightTerm");
            return;
        }
        /// <summary>
        /// Copies the attribute values and their flags, and clones each child that is not null, so
        /// the copy holds its own Description, Response and both terms.
        /// </summary>
        public override object Clone()
        {
            OrConditionType dst = new OrConditionType(_elementName);
            dst.m_Transition = this.m_Transition;
            dst.m_IsValidTransition = this.m_IsValidTransition;
            dst.m_NextExecutionElementStorageId = this.m_NextExecutionElementStorageId;
            dst.m_IsValidNextExecutionElementStorageId = this.m_IsValidNextExecutionElementStorageId;
            dst.m_Description = null;
            if (this.m_Description != null) dst.m_Description = (TranslatableStringType)((XmlObjectBase)this.m_Description).Clone();
            dst.m_Response = null;
            if (this.m_Response != null) dst.m_Response = (ResponseGroupType)((XmlObjectBase)this.m_Response).Clone();
            // Each term is null-checked before cloning; a null term stays null in the copy.
            dst.m_LeftTerm = null;
            if (this.m_LeftTerm != null) dst.m_LeftTerm = (AnyConditionType)((XmlObjectBase)this.m_LeftTerm).Clone();
            dst.m_RightTerm = null;
            if (this.m_RightTerm != null) dst.m_RightTerm = (AnyConditionType)((XmlObjectBase)this.m_RightTerm).Clone();
            return dst;
        }
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        public override string Namespace
        {
            get
            {
                return ("http://www.zalrevel.com/Scenario");
            }
        }
        /// <summary>
        /// Returns the instance itself as its XmlObjectBase.
        /// </summary>
        public override XmlObjectBase GetBase() { return this; }
    }
}
