/*
 * Holds a list of conditions as one collection of AnyConditionType items with the element name
 * "Condition". Init creates the collection, and ConditionCol has no setter, so callers add and
 * remove items through it rather than replacing it. Clone fills the copy's fresh collection with a
 * clone of each item in order.
 */
namespace Zalrevel.ScenarioFileLib {
    using LiquidTechnologies.Runtime;
    
    
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.NONE, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, "ConditionsType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class ConditionsType : Zalrevel.ScenarioFile.XmlCommonBase {
        
        protected Zalrevel.ScenarioFile.XmlObjectCollection<AnyConditionType> m_ConditionCol;
        
        public ConditionsType() {
            this._elementName = "ConditionsType";
            this.Init();
        }
        
        public ConditionsType(string elementName) {
            this._elementName = elementName;
            this.Init();
        }
        
        protected override void Init() {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // The collection is created once here and never reassigned, so a reference a caller
            // holds to ConditionCol stays valid for the object's lifetime.
            this.m_ConditionCol = new Zalrevel.ScenarioFile.XmlObjectCollection<AnyConditionType>("Condition", "", ((int)(1)), -1, false);
        }
        
        /// <summary>
        /// Each item is cloned one by one in iteration order, and an empty source yields an empty
        /// copy.
        /// </summary>
        public override object Clone() {
            ConditionsType t = new ConditionsType(this._elementName);
            foreach (AnyConditionType x in this.m_ConditionCol) {
                t.m_ConditionCol.Add(((AnyConditionType)(x.Clone())));
            }
            return t;
        }
        
        protected override string TargetNamespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        [LiquidTechnologies.Runtime.ElementInfoSeqClsColAttribute("Condition", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<AnyConditionType> ConditionCol {
            get {
                return this.m_ConditionCol;
            }
        }
        
        public override string Namespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() {
            return this;
        }
    }
}
