/*
 * Holds a response's single setting: a delay in seconds, stored as an unsigned integer with a
 * validity flag. It implements IResponseType so it can be used wherever that interface is
 * expected. Init sets the delay to 0 and marks it valid. The setter records the old value with the
 * undo manager, marks the value valid and notifies listeners, and Clone copies both the value and
 * the flag.
 */
using System;

using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementInitialized, "ResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
	public class ResponseType : XmlCommonBase, IResponseType, XmlObjectInterface, ICloneable
	{
		#region Constructor

		public ResponseType() 
		{
			_elementName = "ResponseType";
			Init();
		}

		public ResponseType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}

		#endregion

		#region Initialisation

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;

			// Parsed from the same "0" text that the attribute gives as its default and that the
			// IsValid setter restores.
			m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidDelay_Seconds = true;
		}

		#endregion

		#region Clone
		public override object Clone()
		{
			ResponseType tempClone = new ResponseType(_elementName);

			tempClone.m_Delay_Seconds = m_Delay_Seconds;
			tempClone.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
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
				// A change of the flag in either direction resets the delay to 0. Turning the flag
				// off makes the getter throw until the delay is set or the flag is turned back on.
				if (value == m_IsValidDelay_Seconds) 
					return ;
				m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidDelay_Seconds = value; 
			}
		}

		#endregion // Delay_Seconds Support


		#endregion

		#region Namespace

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

        protected bool m_IsValidDelay_Seconds;
        protected uint m_Delay_Seconds;

        #endregion
	}
}
