/*
 * Wraps the list of EventResponseType entries that make up a set of event responses, and has no
 * attributes of its own. Init creates the empty EventResponse collection, which EventResponseCol
 * exposes directly. Clone adds each entry's own Clone to the copy's list.
 */
namespace Zalrevel.ScenarioFileLib
{
    using LiquidTechnologies.Runtime;
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Normal, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal, "EventResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class EventResponsesType : Zalrevel.ScenarioFile.XmlCommonBase
    {
        #region Fields
        
        protected Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.EventResponseType> m_EventResponseCol;
        #endregion
        #region Constructors
        
        public EventResponsesType() : 
                base()
        {
            this._elementName = "EventResponsesType";
            this.Init();
        }
        
        public EventResponsesType(string elementName) : 
                base()
        {
            this._elementName = elementName;
            this.Init();
        }
        #endregion
        #region Properties
        
        /// <summary>
        /// Runs from both constructors. Besides creating the list, it writes 0 to the shared static
        /// Registration.iRegistrationIndicator.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Built with 1 where the Event collection of EventLibraryStandard passes 0; the
            // remaining arguments match. A new instance still starts with no entries.
            m_EventResponseCol = new Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.EventResponseType>("EventResponse", "", 1, -1, false);
        }
        
        /// <summary>
        /// The copy keeps the element name, and each response is cloned into the copy's fresh list.
        /// Adding or removing responses in one object therefore leaves the other's list unchanged.
        /// </summary>
        public override object Clone()
        {
            Zalrevel.ScenarioFileLib.EventResponsesType local = new Zalrevel.ScenarioFileLib.EventResponsesType(this._elementName);
            foreach (Zalrevel.ScenarioFileLib.EventResponseType item0 in this.m_EventResponseCol)
            {
                local.m_EventResponseCol.Add(((Zalrevel.ScenarioFileLib.EventResponseType)(item0.Clone())));
            }
            return local;
        }
        
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        
        /// <summary>
        /// XML Element Info:
        ///   XMLName = EventResponse
        ///   XMLNamespace = 
        ///   CSName = EventResponseCol
        ///   CSType = Zalrevel.ScenarioFile.XmlObjectCollection
        ///   CSCollectionTemplateType = Zalrevel.ScenarioFileLib.EventResponseType
        ///   IsSequenceElement = True
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsColAttribute("EventResponse", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Normal)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.EventResponseType> EventResponseCol
        {
            get
            {
                // No setter: callers always get and edit the list created in Init.
                return this.m_EventResponseCol;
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
            // Returns this object as its own base instance.
            return this;
        }
        #endregion
    }
}
