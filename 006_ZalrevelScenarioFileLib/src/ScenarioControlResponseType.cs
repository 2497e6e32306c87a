/*
 * Describes a response that changes the scenario's control state. It holds a delay before acting,
 * the new state, a duration, and whether to go straight to debriefing at the end. Like
 * ResponseType it implements IResponseType, and it handles Delay_Seconds the same way. The delay,
 * duration and debrief switch each pair with an IsValid flag that Init sets true, while NewState
 * has no flag and is always readable. Each value setter passes the old and new value to the undo
 * manager before storing and notifying, and Clone copies every value and flag.
 */
using System;

using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementInitialized, "ScenarioControlResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
	public class ScenarioControlResponseType : XmlCommonBase, IResponseType, XmlObjectInterface, ICloneable
	{
		#region Constructor

		public ScenarioControlResponseType() 
		{
			_elementName = "ScenarioControlResponseType";
			Init();
		}

		public ScenarioControlResponseType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}

		#endregion

		#region Initialisation

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;

			m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidDelay_Seconds = true;
			// NewState starts at PAUSE; Init is the only place that sets this starting value.
			m_NewState = Enumerations.ScenarioControlEnum.PAUSE;
			m_Duration_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidDuration_Seconds = true;
			m_DirectlyToDebriefAtEnd = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidDirectlyToDebriefAtEnd = true;
		}

		#endregion

		#region Clone
		public override object Clone()
		{
			// The constructor runs Init; then every field, NewState included, is overwritten from
			// the original.
			ScenarioControlResponseType tempClone = new ScenarioControlResponseType(_elementName);

			tempClone.m_Delay_Seconds = m_Delay_Seconds;
			tempClone.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
			tempClone.m_NewState = m_NewState;
			tempClone.m_Duration_Seconds = m_Duration_Seconds;
			tempClone.m_IsValidDuration_Seconds = m_IsValidDuration_Seconds;
			tempClone.m_DirectlyToDebriefAtEnd = m_DirectlyToDebriefAtEnd;
			tempClone.m_IsValidDirectlyToDebriefAtEnd = m_IsValidDirectlyToDebriefAtEnd;
			return tempClone;
		}


		#endregion

		#region Properties

		protected override string TargetNamespace
		{
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		#endregion

		#region Public Members

		#region Delay_Seconds Support

		[AttributeInfoPrimitive("Delay_Seconds", "", "IsValidDelay_Seconds", Conversions.ConversionType.UnsignedLong, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint Delay_Seconds 
		{
			get 
			{
			    // Init marks the delay valid, so this throws only after IsValidDelay_Seconds has
			    // been set to false.
			    if(! m_IsValidDelay_Seconds)
					throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
				return m_Delay_Seconds;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value);
				m_IsValidDelay_Seconds = true;
				m_Delay_Seconds = value;
				NotifyPropertyChanged("Delay_Seconds");
			}
		}
		public bool IsValidDelay_Seconds 
		{ 
			get 
			{ 
				return m_IsValidDelay_Seconds; 
			} 
			set 
			{ 
				// A flip resets the delay to 0 either way; for example, a stored 10 becomes 0
				// whether the flag goes to false or back to true.
				if (value == m_IsValidDelay_Seconds) 
					return ;
				m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidDelay_Seconds = value; 
			}
		}

		#endregion // Delay_Seconds Support

		#region NewState Support

		/// <summary>
		/// The value is converted to and from text through the two named methods on Enumerations
		/// rather than a primitive conversion.
		/// </summary>
		[AttributeInfoEnum("NewState", "", typeof(Enumerations), "ScenarioControlEnumFromString", "ScenarioControlEnumToString", null)]
		public Enumerations.ScenarioControlEnum NewState 
		{
			get 
			{
				// There is no validity check, so NewState always returns a value: PAUSE until it
				// is set.
				return m_NewState;
			}
			set 
			{
				// Records the old state for undo before replacing it. Unlike the other properties,
				// there is no flag to mark valid.
				UndoManagerAccess.UndoManager.OnChanged(this, "NewState", m_NewState, value);
				m_NewState = value;
				NotifyPropertyChanged("NewState");
			}
		}
		#endregion // NewState Support

		#region Duration_Seconds Support

		[AttributeInfoPrimitive("Duration_Seconds", "", "IsValidDuration_Seconds", Conversions.ConversionType.UnsignedLong, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint Duration_Seconds 
		{
			get 
			{
			    // Throws only after IsValidDuration_Seconds has been turned off, because Init
			    // starts the duration at 0 and valid.
			    if(! m_IsValidDuration_Seconds)
					throw new LtInvalidStateException("The Property Duration_Seconds is not valid. Set Duration_SecondsValid = true");
				return m_Duration_Seconds;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Duration_Seconds", m_Duration_Seconds, value);
				m_IsValidDuration_Seconds = true;
				m_Duration_Seconds = value;
				NotifyPropertyChanged("Duration_Seconds");
			}
		}
		public bool IsValidDuration_Seconds 
		{ 
			get 
			{ 
				return m_IsValidDuration_Seconds; 
			} 
			set 
			{ 
				// Follows the same reset rule as the delay: any change of the flag stores 0.
				if (value == m_IsValidDuration_Seconds) 
					return ;
				m_Duration_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidDuration_Seconds = value; 
			}
		}

		#endregion // Duration_Seconds Support
		#region DirectlyToDebriefAtEnd Support

		[AttributeInfoPrimitive("DirectlyToDebriefAtEnd", "", "IsValidDirectlyToDebriefAtEnd", Conversions.ConversionType.Boolean, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool DirectlyToDebriefAtEnd 
		{
			get 
			{
			    if(! m_IsValidDirectlyToDebriefAtEnd)
					throw new LtInvalidStateException("The Property DirectlyToDebriefAtEnd is not valid. Set DirectlyToDebriefAtEndValid = true");
				return m_DirectlyToDebriefAtEnd;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DirectlyToDebriefAtEnd", m_DirectlyToDebriefAtEnd, value);
				m_IsValidDirectlyToDebriefAtEnd = true;
				m_DirectlyToDebriefAtEnd = value;
				NotifyPropertyChanged("DirectlyToDebriefAtEnd");
			}
		}
		public bool IsValidDirectlyToDebriefAtEnd 
		{ 
			get 
			{ 
				return m_IsValidDirectlyToDebriefAtEnd; 
			} 
			set 
			{ 
				// Any change of the flag resets the value to false, the same default Init sets.
				if (value == m_IsValidDirectlyToDebriefAtEnd) 
					return ;
				m_DirectlyToDebriefAtEnd = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidDirectlyToDebriefAtEnd = value; 
			}
		}

		#endregion // DirectlyToDebriefAtEnd Support

		#endregion

		#region Namespace

		/// <summary>
		/// Returns the same namespace string as TargetNamespace and the class attribute, so all
		/// three must change together.
		/// </summary>
		public override string Namespace 
		{ 
			get { return "http://www.zalrevel.com/Scenario"; } 
		}
		#endregion // Namespace


		#region GetBase
		public override XmlObjectBase GetBase() 
		{ 
			return this; 
		}
		#endregion // GetBase

		#region Innards

        /// <summary>
        /// Fields come in flag and value pairs, except m_NewState, which stands alone.
        /// </summary>
        protected bool m_IsValidDelay_Seconds;
        protected uint m_Delay_Seconds;
        protected Enumerations.ScenarioControlEnum m_NewState;
        protected bool m_IsValidDuration_Seconds;
        protected uint m_Duration_Seconds;
        protected bool m_IsValidDirectlyToDebriefAtEnd;
        protected bool m_DirectlyToDebriefAtEnd;


        #endregion
	}
}
