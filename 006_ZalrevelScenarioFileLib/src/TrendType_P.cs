using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{

	public partial class TrendType
	{
		// Generate property methods
		// C3
		//************ BEGIN UNRESERVED REGION ***********

        [AttributeInfoPrimitive("Delay_Seconds", "",
                                "IsValidDelay_Seconds",
                                Conversions.ConversionType.ui4,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public  uint Delay_Seconds
        {
                // Throws if IsValidDelay_Seconds was cleared, even though a default of "0" is
                // declared.
                get {
				if (!m_IsValidDelay_Seconds)
				    throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
				return m_Delay_Seconds;
				}

            // The undo record is written before the field changes, so it captures the old value.
            // Any assignment marks the attribute present again.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value);
				m_IsValidDelay_Seconds	= true;
				m_Delay_Seconds		= value;
				NotifyPropertyChanged("Delay_Seconds");
				}
        }

		// Property for attribute flag - InvalidDelay_Seconds
		public bool IsValidDelay_Seconds
			{
			get	{ 
				return m_IsValidDelay_Seconds; 
				}
			// Clearing the flag also resets the value to 0, so setting it back to true gives 0,
			// not the earlier delay. Setting the flag to its current value does nothing.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidDelay_Seconds)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_Delay_Seconds = Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidDelay_Seconds = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("FileName", "",
                                Conversions.ConversionType.xs_string,
                                null,
                                WhitespaceUtils.WhitespaceRule.collapse,
                                "", -1, -1, "", "", "", "", -1, -1, -1,null)]
        public  string FileName
        {
                get {
				return m_FileName;
				}

            // The undo record gets the raw value, while the stored value has passed through
            // WhitespaceUtils.Preserve, so the two may differ in whitespace.
            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "FileName", m_FileName, value);
				value = WhitespaceUtils.Preserve(value);
				m_FileName		= value;
				NotifyPropertyChanged("FileName");
				}
        }
        
        [AttributeInfoEnum("NewState", "", typeof(Enumerations),"OnOffEnumFromString","OnOffEnumToString", null)]
        public  Enumerations.OnOffEnum NewState
        {
                get {
				return m_NewState;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "NewState", m_NewState, value);
				m_NewState		= value;
				NotifyPropertyChanged("NewState");
				}
        }

        [AttributeInfoPrimitive("Offset_Seconds", "",
                                "IsValidOffset_Seconds",
                                Conversions.ConversionType.ui4,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public  uint Offset_Seconds
        {
                // Same presence rule as Delay_Seconds: reading after the flag is cleared throws.
                get {
				if (!m_IsValidOffset_Seconds)
				    throw new LtInvalidStateException("The Property Offset_Seconds is not valid. Set Offset_SecondsValid = true");
				return m_Offset_Seconds;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Offset_Seconds", m_Offset_Seconds, value);
				m_IsValidOffset_Seconds	= true;
				m_Offset_Seconds		= value;
				NotifyPropertyChanged("Offset_Seconds");
				}
        }

		// Property for attribute flag - InvalidOffset_Seconds
		public bool IsValidOffset_Seconds
			{
			get	{ 
				return m_IsValidOffset_Seconds; 
				}
			// Toggling the flag off and on again resets the offset to 0.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidOffset_Seconds)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_Offset_Seconds = Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidOffset_Seconds = value;
				}
			} // end bool property

        [AttributeInfoPrimitive("Duration_Seconds", "",
                                "IsValidDuration_Seconds",
                                Conversions.ConversionType.ui4,
                                null,
                                WhitespaceUtils.WhitespaceRule.normalize,
                                "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public  uint Duration_Seconds
        {
                // Duration follows the same rule: it throws only when its flag has been cleared.
                get {
				if (!m_IsValidDuration_Seconds)
				    throw new LtInvalidStateException("The Property Duration_Seconds is not valid. Set Duration_SecondsValid = true");
				return m_Duration_Seconds;
				}

            set	{
				UndoManagerAccess.UndoManager.OnChanged(this, "Duration_Seconds", m_Duration_Seconds, value);
				m_IsValidDuration_Seconds	= true;
				m_Duration_Seconds		= value;
				NotifyPropertyChanged("Duration_Seconds");
				}
        }

		// Property for attribute flag - InvalidDuration_Seconds
		public bool IsValidDuration_Seconds
			{
			get	{ 
				return m_IsValidDuration_Seconds; 
				}
			// Toggling the flag off and on again resets the duration to 0.
			set	{
				//  Do not do anything if the flag is not going to change
				if(value == m_IsValidDuration_Seconds)
					return;
				
				//   Set the associated data value to the type default
				//   Set to the default for the type rather than the attribute because only the Factory really 
				//   knows what is an appropriate default for the attribute's type.
                if (!("".Equals("false") || "".Equals("0")))
                    m_Duration_Seconds = Conversions.ui4FromString("0",
                                       WhitespaceUtils.WhitespaceRule.normalize);
                m_IsValidDuration_Seconds = value;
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

        public uint TrendLength_Seconds
        {
            get
            {
                return m_trendLength_Seconds;
            }
            set
            {
                // The undo entry is recorded under "trendLength_Seconds", while the change
                // notification uses "TrendLength_Seconds"; consumers that key on the name must use
                // the matching spelling.
                UndoManagerAccess.UndoManager.OnChanged(this, "trendLength_Seconds", m_trendLength_Seconds, value);
                m_trendLength_Seconds = value;
                NotifyPropertyChanged("TrendLength_Seconds");
            }
        }
		#endregion

		#region REDEFINED_METHODS
		#endregion
		// FactorySupplementaryMethodsEnd
	} // End of TrendType
}
