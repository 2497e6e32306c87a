/*
 * Represents a CtgParam element: an Id attribute plus the element's own text, held in
 * PrimitiveValue. Both are strings that Init sets to "" and that have no validity flag. Their
 * setters make the undo record and then pass the value through WhitespaceUtils.Preserve. Clone
 * copies both into a new instance with the same element name.
 */
namespace Zalrevel.ScenarioFileLib {
    using LiquidTechnologies.Runtime;
    
    
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.NONE, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.NONE, "CtgParam", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class CtgParam : Zalrevel.ScenarioFile.XmlCommonBase {
        
        protected string m_Id;
        
        protected string _primitiveValue;
        
        public CtgParam() {
            this._elementName = "CtgParam";
            this.Init();
        }
        
        public CtgParam(string elementName) {
            this._elementName = elementName;
            this.Init();
        }
        
        protected override void Init() {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_Id = "";
            this._primitiveValue = "";
        }
        
        /// <summary>
        /// Both fields are immutable strings, so copying them yields an independent copy; no undo
        /// record or change notification is raised.
        /// </summary>
        public override object Clone() {
            CtgParam t = new CtgParam(this._elementName);
            t.m_Id = this.m_Id;
            t._primitiveValue = this._primitiveValue;
            return t;
        }
        
        protected override string TargetNamespace {
            get {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// Always readable. Unlike the Id of CompositeViewItemType, this attribute's metadata
        /// carries an empty namespace.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Id", "", LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Id {
            get {
                return this.m_Id;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_Id = value;
                this.NotifyPropertyChanged("Id");
            }
        }
        
        /// <summary>
        /// PrimitiveValueInfoAttribute marks this property as the element's text content rather
        /// than an attribute. The Preserve rule keeps the text's whitespace as written.
        /// </summary>
        [LiquidTechnologies.Runtime.PrimitiveValueInfoAttribute(LiquidTechnologies.Runtime.Conversions.ConversionType.STRING, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1)]
        public string PrimitiveValue {
            get {
                return this._primitiveValue;
            }
            set {
                UndoManagerAccess.UndoManager.OnChanged(this, "PrimitiveValue", this._primitiveValue, value);
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this._primitiveValue = value;
                this.NotifyPropertyChanged("PrimitiveValue");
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
