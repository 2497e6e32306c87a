/*
 * Represents one condition: a Transition value, the storage id of the next execution element, and
 * optional Description and Response child objects. Both constructors run Init, which sets
 * Transition to NONE and NextExecutionElementStorageId to 0 with both flags already true, so a new
 * object reads these defaults instead of throwing. Setters record the change with the undo
 * manager, store the value and then raise NotifyPropertyChanged. Clone builds a copy in which each
 * child is cloned.
 */
namespace Zalrevel.ScenarioFileLib {
    using LiquidTechnologies.Runtime;
    
    
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.NONE, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, "ConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class ConditionType : Zalrevel.ScenarioFile.XmlCommonBase, IConditionType, LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable {
        
        protected Enumerations.TransitionEnum m_Transition;
        
        protected bool m_IsValidTransition;
        
        protected bool m_IsValidNextExecutionElementStorageId;
        
        protected uint m_NextExecutionElementStorageId;
        
        protected TranslatableStringType m_Description;
        
        protected ResponseGroupType m_Response;
        
        public ConditionType() {
            this._elementName = "ConditionType";
            this.Init();
        }
        
        public ConditionType(string elementName) {
            this._elementName = elementName;
            this.Init();
        }
        
        /// <summary>
        /// The defaults match the ones the attribute metadata declares, "NONE" and "0". The 0 comes
        /// from parsing the text "0", the same call the IsValid setter uses for its reset.
        /// </summary>
        protected override void Init() {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_Transition = Enumerations.TransitionEnum.NONE;
            this.m_IsValidTransition = true;
            this.m_NextExecutionElementStorageId = LiquidTechnologies.Runtime.Conversions.ui4FromString("0", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
            this.m_IsValidNextExecutionElementStorageId = true;
            this.m_Description = null;
            this.m_Response = null;
        }
        
        /// <summary>
        /// Copies the enum value, the id and both flags directly, so no undo record or notification
        /// is raised. Each non-null child is replaced by its own Clone, and a null child stays
        /// null.
        /// </summary>
        public override object Clone() {
            ConditionType t = new ConditionType(this._elementName);
            t.m_Transition = this.m_Transition;
            t.m_IsValidTransition = this.m_IsValidTransition;
            t.m_NextExecutionElementStorageId = this.m_NextExecutionElementStorageId;
            t.m_IsValidNextExecutionElementStorageId = this.m_IsValidNextExecutionElementStorageId;
            t.m_Description = null;
            if ((this.m_Description != null)) {
                t.m_Description = ((TranslatableStringType)(this.m_Description.Clone()));
            }
            t.m_Response = null;
            if ((this.m_Response != null)) {
                t.m_Response = ((ResponseGroupType)(this.m_Response.Clone()));
            }
            return t;
        }
        
        protected override string TargetNamespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// The getter throws only after the flag has been cleared through IsValidTransition. The
        /// setter stores the value before raising the flag, and both happen before
        /// NotifyPropertyChanged, so listeners always read a valid value.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoEnumAttribute("Transition", "", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]
        public Enumerations.TransitionEnum Transition {
            get {
                if ((this.m_IsValidTransition == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
                }
                return this.m_Transition;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Transition", this.m_Transition, value);
                this.m_Transition = value;
                this.m_IsValidTransition = true;
                this.NotifyPropertyChanged("Transition");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets Transition to NONE. For example, setting a Transition
        /// other than NONE, then IsValidTransition = false and then true, leaves NONE.
        /// </summary>
        public bool IsValidTransition {
            get {
                return this.m_IsValidTransition;
            }
            set {
                if ((value != this.m_IsValidTransition)) {
                    this.m_Transition = Enumerations.TransitionEnum.NONE;
                    this.m_IsValidTransition = value;
                }
            }
        }
        
        /// <summary>
        /// Stored as uint with the UI4 conversion and the Collapse rule in its metadata; it is
        /// readable as 0 from construction onward.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", LiquidTechnologies.Runtime.Conversions.ConversionType.UI4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint NextExecutionElementStorageId {
            get {
                if ((this.m_IsValidNextExecutionElementStorageId == false)) {
                    throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
                }
                return this.m_NextExecutionElementStorageId;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", this.m_NextExecutionElementStorageId, value);
                this.m_IsValidNextExecutionElementStorageId = true;
                this.m_NextExecutionElementStorageId = value;
                this.NotifyPropertyChanged("NextExecutionElementStorageId");
            }
        }
        
        /// <summary>
        /// Any change of the flag resets the id to 0 by the same parse of "0" used in Init, so the
        /// reset value and the declared default stay identical.
        /// </summary>
        public bool IsValidNextExecutionElementStorageId {
            get {
                return this.m_IsValidNextExecutionElementStorageId;
            }
            set {
                if ((value != this.m_IsValidNextExecutionElementStorageId)) {
                    this.m_NextExecutionElementStorageId = LiquidTechnologies.Runtime.Conversions.ui4FromString("0", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Collapse);
                    this.m_IsValidNextExecutionElementStorageId = value;
                }
            }
        }
        
        /// <summary>
        /// An optional TranslatableStringType child with no flag: null clears it, and a non-null
        /// object is passed to SetElementName with "Description" before it is stored.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Description", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(TranslatableStringType))]
        public TranslatableStringType Description {
            get {
                return this.m_Description;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
                if ((value == null)) {
                    this.m_Description = null;
                }
                else {
                    this.SetElementName(value, "Description");
                    this.m_Description = value;
                }
                this.NotifyPropertyChanged("Description");
            }
        }
        
        /// <summary>
        /// Same pattern as Description, with the element name "Response"; callers test for null to
        /// see whether a response group is present.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Response", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, typeof(ResponseGroupType))]
        public ResponseGroupType Response {
            get {
                return this.m_Response;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Response", this.m_Response, value);
                if ((value == null)) {
                    this.m_Response = null;
                }
                else {
                    this.SetElementName(value, "Response");
                    this.m_Response = value;
                }
                this.NotifyPropertyChanged("Response");
            }
        }
        
        public override string Namespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Returns the instance itself as its XmlObjectBase.
        /// </summary>
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() {
            return this;
        }
    }
}
