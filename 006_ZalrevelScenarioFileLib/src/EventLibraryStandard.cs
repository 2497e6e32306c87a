/*
 * Holds a versioned list of EventAliasType children plus three descriptive attributes, in an
 * object that the LiquidTechnologies runtime maps to and from XML. Version, Description and
 * ApprovedBy are each paired with a validity flag, Lang has no flag, and the Event children are
 * kept in document order. Both constructors run Init, so every instance starts with Version valid
 * at 1, Description and ApprovedBy invalid, and no events. Value setters report the old and new
 * value to the shared undo manager before assigning, and raise a change notification afterwards.
 * Clone copies the fields directly and adds a clone of each child event.
 */
namespace Zalrevel.ScenarioFileLib
{
    using LiquidTechnologies.Runtime;
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Normal, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, "EventLibraryStandard", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class EventLibraryStandard : Zalrevel.ScenarioFile.XmlCommonBase
    {
        #region Fields
        
        /// <summary>
        /// Validity flag for m_Version: while it is false the Version getter throws instead of
        /// returning the stored number. It starts true, so the default of 1 is readable on a new
        /// object.
        /// </summary>
        protected bool m_IsValidVersion;
        
        protected uint m_Version;
        
        /// <summary>
        /// Description and ApprovedBy follow the same pattern. Their flags start false, so reading
        /// either on a fresh object throws until a value is assigned or the flag is set.
        /// </summary>
        protected bool m_IsValidDescription;
        
        protected string m_Description;
        
        protected bool m_IsValidApprovedBy;
        
        protected string m_ApprovedBy;
        
        /// <summary>
        /// Lang has no validity flag, so it always reads back, as an empty string when never
        /// assigned.
        /// </summary>
        protected string m_Lang;
        
        /// <summary>
        /// Child events in document order. In this class only Init assigns the field, so the
        /// EventCol property hands out this same instance and callers edit it in place.
        /// </summary>
        protected Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.EventAliasType> m_EventCol;
        #endregion
        #region Constructors
        
        /// <summary>
        /// The default constructor names the element after the class. The string overload lets a
        /// containing object or Clone supply another name. Both set _elementName before Init runs.
        /// </summary>
        public EventLibraryStandard() : 
                base()
        {
            this._elementName = "EventLibraryStandard";
            this.Init();
        }
        
        public EventLibraryStandard(string elementName) : 
                base()
        {
            this._elementName = elementName;
            this.Init();
        }
        #endregion
        #region Properties
        
        /// <summary>
        /// Resets every field to its schema default. It is called from both constructors, so a
        /// Clone target also starts from these defaults before its fields are overwritten. It first
        /// writes 0 to the static Registration.iRegistrationIndicator, which every class here
        /// writes on construction.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Parses the default through the same unsigned conversion and collapse rule the
            // attribute uses, so "1" yields 1u.
            this.m_Version = LiquidTechnologies.Runtime.Conversions.ui4FromString("1", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidVersion = true;
            this.m_Description = "";
            this.m_IsValidDescription = false;
            this.m_ApprovedBy = "";
            this.m_IsValidApprovedBy = false;
            this.m_Lang = "";
            // Empty collection whose items use the element name Event. It is created fresh per
            // instance, so two objects do not share one list.
            m_EventCol = new Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.EventAliasType>("Event", "", 0, -1, false);
        }
        
        /// <summary>
        /// Builds a copy with the same element name. Fields are assigned directly rather than
        /// through the properties, so invalid values copy without throwing, no undo entry is
        /// recorded and no notification fires. Each event goes into the copy's own list as the
        /// result of its Clone.
        /// </summary>
        public override object Clone()
        {
            Zalrevel.ScenarioFileLib.EventLibraryStandard local = new Zalrevel.ScenarioFileLib.EventLibraryStandard(this._elementName);
            local.m_Version = this.m_Version;
            local.m_IsValidVersion = this.m_IsValidVersion;
            local.m_Description = this.m_Description;
            local.m_IsValidDescription = this.m_IsValidDescription;
            local.m_ApprovedBy = this.m_ApprovedBy;
            local.m_IsValidApprovedBy = this.m_IsValidApprovedBy;
            local.m_Lang = this.m_Lang;
            foreach (Zalrevel.ScenarioFileLib.EventAliasType item0 in this.m_EventCol)
            {
                local.m_EventCol.Add(((Zalrevel.ScenarioFileLib.EventAliasType)(item0.Clone())));
            }
            return local;
        }
        
        /// <summary>
        /// TargetNamespace and Namespace return the same scenario namespace string, so keep the two
        /// in step.
        /// </summary>
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Version
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidVersion
        ///    ConversionType = ConversionType.UnsignedInt
        ///    Default = 1
        ///    XmlWhiteSpaceRule = Collapse
        ///    XmlType = http://www.w3.org/2001/XMLSchema:unsignedInt
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Version", "", "IsValidVersion", LiquidTechnologies.Runtime.Conversions.ConversionType.UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "1")]
        public uint Version
        {
            get
            {
                // A false flag means the attribute is absent, and the getter throws
                // LtInvalidStateException rather than returning the leftover default.
                if ((this.m_IsValidVersion == false))
                {
                    throw new LtInvalidStateException("The Property Version is not valid. Set VersionValid = true");
                }
                return this.m_Version;
            }
            set
            {
                // The undo manager receives the old value before the field changes. Moving this
                // call after the assignment would pass the new value as both old and new.
                UndoManagerAccess.UndoManager.OnChanged(this, "Version", this.m_Version, value);
                // Assigning any value, even 1, marks the attribute present.
                this.m_IsValidVersion = true;
                this.m_Version = value;
                // Notification comes last so listeners read the new value.
                base.NotifyPropertyChanged("Version");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidVersion
        {
            get
            {
                return this.m_IsValidVersion;
            }
            set
            {
                // Only a real change of the flag acts, and it resets the value to the default 1 in
                // either direction. For example, after Version = 5, setting IsValidVersion = false
                // and then true gives 1, not 5. Setting the flag to its current value keeps the
                // stored number. This setter records no undo entry and raises no notification.
                if ((value != this.m_IsValidVersion))
                {
                    this.m_Version = LiquidTechnologies.Runtime.Conversions.ui4FromString("1", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidVersion = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Description
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidDescription
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Description", "", "IsValidDescription", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Description
        {
            get
            {
                if ((this.m_IsValidDescription == false))
                {
                    throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
                }
                return this.m_Description;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidDescription = true;
                this.m_Description = value;
                base.NotifyPropertyChanged("Description");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidDescription
        {
            get
            {
                return this.m_IsValidDescription;
            }
            set
            {
                // Flipping the flag in either direction empties the text. After Description = "x",
                // setting IsValidDescription = false and then true leaves a readable empty
                // description. Setting it to true while it is already true keeps "x".
                if ((value != this.m_IsValidDescription))
                {
                    this.m_Description = "";
                    this.m_IsValidDescription = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = ApprovedBy
        ///    XmlNamespace = 
        ///    IsValidProp = IsValidApprovedBy
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("ApprovedBy", "", "IsValidApprovedBy", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string ApprovedBy
        {
            get
            {
                if ((this.m_IsValidApprovedBy == false))
                {
                    throw new LtInvalidStateException("The Property ApprovedBy is not valid. Set ApprovedByValid = true");
                }
                return this.m_ApprovedBy;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "ApprovedBy", this.m_ApprovedBy, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidApprovedBy = true;
                this.m_ApprovedBy = value;
                base.NotifyPropertyChanged("ApprovedBy");
            }
        }
        
        /// <summary>
        /// This is a preliminary implementation of the XML defaulting function.
        /// Please check back with the issue window http://www.lqtech.com/component/option,com_wrapper.lqtech/Itemid,61/
        /// for a more complete version.
        /// </summary>
        public bool IsValidApprovedBy
        {
            get
            {
                return this.m_IsValidApprovedBy;
            }
            set
            {
                // Same reset rule as IsValidDescription: any change of the flag clears ApprovedBy
                // to an empty string.
                if ((value != this.m_IsValidApprovedBy))
                {
                    this.m_ApprovedBy = "";
                    this.m_IsValidApprovedBy = value;
                }
            }
        }
        
        /// <summary>
        /// XML Attribute Info
        ///    XmlName = Lang
        ///    XmlNamespace = 
        ///    ConversionType = ConversionType.String
        ///    XmlWhiteSpaceRule = Preserve
        ///    XmlType = http://www.w3.org/2001/XMLSchema:string
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Lang", "", LiquidTechnologies.Runtime.Conversions.ConversionType.String, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Lang
        {
            get
            {
                return this.m_Lang;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Lang", this.m_Lang, value);
                // See rules at http://www.w3.org/TR/2001/REC-xmlschema-2-20010502/#string
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_Lang = value;
                base.NotifyPropertyChanged("Lang");
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = Event
        ///   XMLNamespace = 
        ///   CSName = EventCol
        ///   CSType = Zalrevel.ScenarioFile.XmlObjectCollection
        ///   CSCollectionTemplateType = Zalrevel.ScenarioFileLib.EventAliasType
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsColAttribute("Event", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.EventAliasType> EventCol
        {
            get
            {
                // Returns the live collection. There is no setter, so the list changes only by
                // editing its contents.
                return this.m_EventCol;
            }
        }
        #endregion
        #region IRoot Implementation
        
        public override string Namespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Get the base instance for this object
        /// </summary>
        /// <returns>The base instance for this object</returns>
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
        {
            // Returns the object itself as the base instance the runtime works with.
            return this;
        }
        #endregion
    }
}
