/*
 * Holds the field storage, construction and copying for the TrendType element, while the property
 * accessors in the other half of this partial class read and write these fields. Both constructors
 * record the element name and then call Init to set every field to its default. Clone builds a
 * fresh instance and copies the fields directly, so it records no undo entries and raises no
 * change notifications.
 */
using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.Element, "TrendType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public partial class TrendType : XmlCommonBase, IResponseType
    {
        /// <summary>
        /// Each IsValid flag guards the uint field after it, and the matching getter throws
        /// LtInvalidStateException while the flag is false.
        /// </summary>
        protected bool			        m_IsValidDelay_Seconds;
        protected uint			        m_Delay_Seconds;
        protected string		        m_FileName;
        protected Enumerations.OnOffEnum	m_NewState;
        protected bool			        m_IsValidOffset_Seconds;
        protected uint			        m_Offset_Seconds;
        protected bool			        m_IsValidDuration_Seconds;
        protected uint			        m_Duration_Seconds;

        /// <summary>
        /// This field has no validity flag, so TrendLength_Seconds can always be read.
        /// </summary>
        uint m_trendLength_Seconds = 0;

        public TrendType()
        {
            _elementName = "TrendType";
            Init();
        }
        
        public TrendType( string elementName)
        {
            _elementName = elementName;
            Init();
            return;
        }
        
        protected override void Init()
        {
            Registration.iRegistrationIndicator	= 0;
            m_Delay_Seconds	= Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
            // The three uint attributes each carry a default, so they start valid at 0 and a new
            // TrendType can be read without assigning them first.
            m_IsValidDelay_Seconds = true;			//Element has a default value
            m_FileName	= "";
            m_NewState	= Enumerations.OnOffEnum.ON;
            m_Offset_Seconds	= Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.normalize);
            m_IsValidOffset_Seconds = true;			//Element has a default value
            m_Duration_Seconds	= Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.normalize);
            m_IsValidDuration_Seconds = true;			//Element has a default value
            m_trendLength_Seconds = 0;
        }

        public override System.Object Clone()
        {
            TrendType	clone;
            // The constructor has already run Init, so each line below overwrites a default rather
            // than filling an unset field.
            clone = new TrendType(_elementName);
            clone.m_Delay_Seconds = m_Delay_Seconds;
            clone.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
            clone.m_FileName = (string)this.m_FileName;
            clone.m_NewState = m_NewState;
            clone.m_Offset_Seconds = m_Offset_Seconds;
            clone.m_IsValidOffset_Seconds = m_IsValidOffset_Seconds;
            clone.m_Duration_Seconds = m_Duration_Seconds;
            clone.m_IsValidDuration_Seconds = m_IsValidDuration_Seconds;
            // This reads through the getter, which has no validity check, so the copy cannot throw
            // here.
            clone.m_trendLength_Seconds = TrendLength_Seconds;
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
