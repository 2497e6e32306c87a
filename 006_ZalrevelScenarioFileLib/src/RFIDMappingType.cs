/*
 * Holds one RFID mapping entry as an XML object. It has a tag string, a flow-meter switch, a
 * re-registration window and two dialog timeouts. It also has a mandatory antenna list, a
 * mandatory in-range event and an optional out-of-range event. Each scalar pairs a value field
 * with an IsValid flag, and Init sets every flag true except the tag's, so a new object reads as
 * false, 0, 5 and 5 but throws on Tag until it is assigned. Each value property setter passes the
 * old and new value to the shared undo manager before storing and notifying, but none of the
 * IsValid setters do. Clone builds a deep copy by cloning each child element.
 */
using System;

using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementInitialized, "RFIDMappingType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class RFIDMappingType : XmlCommonBase
	{
		#region Constructor

		/// <summary>
		/// Uses the type name as the element name, then Init resets every field to its default.
		/// </summary>
		public RFIDMappingType() 
		{
			_elementName = "RFIDMappingType";
			Init();
		}

		/// <summary>
		/// Lets a parent give this object the name of the element it fills, as Clone does when it
		/// passes on the original's name.
		/// </summary>
		public RFIDMappingType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}

		#endregion

		#region Initialisation

		/// <summary>
		/// Both constructors call this. Besides the scalar defaults, it creates fresh child objects
		/// for the two mandatory elements, so ValidAntennas and InRangeEvent are non-null right
		/// after construction.
		/// </summary>
		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;

			// Tag alone starts invalid: its value is empty, and reading Tag throws until the
			// setter or IsValidTag = true marks it valid.
			m_Tag = "";
			m_IsValidTag = false;
			// Each default is parsed from the same text as the last argument of the property's
			// AttributeInfoPrimitive attribute and the reset in its IsValid setter, so changing a
			// default means changing all three places.
			m_UseFlowMeter = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidUseFlowMeter = true;
			m_ReregisterAutomaticallyWithinSec = Conversions.i4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidReregisterAutomaticallyWithinSec = true;
			m_InRangeDialogTimeoutSeconds = Conversions.i4FromString("5", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidInRangeDialogTimeoutSeconds = true;
			m_OutOfRangeDialogTimeoutSeconds = Conversions.i4FromString("5", WhitespaceUtils.WhitespaceRule.NoProcessing);
			m_IsValidOutOfRangeDialogTimeoutSeconds = true;
			// Child objects get the element names they occupy here, the same names the setters
			// later apply through SetElementName.
			m_ValidAntennas = new ValidAntennasType("ValidAntennas");
			m_InRangeEvent = new AnyViewItemType("InRangeEvent");
			// The optional out-of-range event starts absent, and both Clone and its setter treat
			// null as a legal value.
			m_OutOfRangeEvent = null;
		}

		#endregion

		#region Clone
		/// <summary>
		/// Scalar values and their IsValid flags are copied as they are. Each non-null child is
		/// cloned rather than shared, so editing the copy's antennas or events leaves the original
		/// untouched.
		/// </summary>
		public override object Clone()
		{
			// The constructor runs Init, so the copy briefly holds default children; the
			// assignments below overwrite every one of them.
			RFIDMappingType tempClone = new RFIDMappingType(_elementName);

			tempClone.m_Tag = m_Tag;
			tempClone.m_IsValidTag = m_IsValidTag;
			tempClone.m_UseFlowMeter = m_UseFlowMeter;
			tempClone.m_IsValidUseFlowMeter = m_IsValidUseFlowMeter;
			tempClone.m_ReregisterAutomaticallyWithinSec = m_ReregisterAutomaticallyWithinSec;
			tempClone.m_IsValidReregisterAutomaticallyWithinSec = m_IsValidReregisterAutomaticallyWithinSec;
			tempClone.m_InRangeDialogTimeoutSeconds = m_InRangeDialogTimeoutSeconds;
			tempClone.m_IsValidInRangeDialogTimeoutSeconds = m_IsValidInRangeDialogTimeoutSeconds;
			tempClone.m_OutOfRangeDialogTimeoutSeconds = m_OutOfRangeDialogTimeoutSeconds;
			tempClone.m_IsValidOutOfRangeDialogTimeoutSeconds = m_IsValidOutOfRangeDialogTimeoutSeconds;
			// A null child in the original stays null in the copy instead of keeping the fresh
			// object Init made.
			tempClone.m_ValidAntennas = null;
			if(m_ValidAntennas != null)
				tempClone.m_ValidAntennas = (ValidAntennasType)m_ValidAntennas.Clone();
			tempClone.m_InRangeEvent = null;
			if(m_InRangeEvent != null)
				tempClone.m_InRangeEvent = (AnyViewItemType)m_InRangeEvent.Clone();
			tempClone.m_OutOfRangeEvent = null;
			if(m_OutOfRangeEvent != null)
				tempClone.m_OutOfRangeEvent = (AnyViewItemType)m_OutOfRangeEvent.Clone();

			return tempClone;
		}


		#endregion

		#region Properties

		/// <summary>
		/// Supplies the namespace to the base class. It returns the same string as the public
		/// Namespace property and the class attribute, so all three must change together.
		/// </summary>
		protected override string TargetNamespace
		{
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		#endregion

		#region Public Members

		#region Tag Support

		/// <summary>
		/// Maps Tag to an XML attribute whose presence IsValidTag tracks. The last argument is null
		/// here, where the other attributes give their default text.
		/// </summary>
		[AttributeInfoPrimitive("Tag", "", "IsValidTag", Conversions.ConversionType.Token, null, WhitespaceUtils.WhitespaceRule.PreserveWhitespace, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string Tag 
		{
			get 
			{
			    // An unset tag is an error, not an empty string, so callers should test IsValidTag
			    // before reading.
			    if(! m_IsValidTag)
					throw new LtInvalidStateException("The Property Tag is not valid. Set TagValid = true");
				return m_Tag;
			}
			set 
			{
				// The undo manager receives the old value before anything changes, so an undo can
				// restore it.
				UndoManagerAccess.UndoManager.OnChanged(this, "Tag", m_Tag, value);
				// Runs the value through the preserve rule that the attribute declares before
				// storing it.
				value = WhitespaceUtils.Preserve(value);
				m_IsValidTag = true;
				m_Tag = value;
				NotifyPropertyChanged("Tag");
			}
		}
		/// <summary>
		/// Reports and controls whether Tag is present. Unlike the Tag setter, it records no undo
		/// step and raises no change notification.
		/// </summary>
		public bool IsValidTag 
		{ 
			get 
			{ 
				return m_IsValidTag; 
			} 
			set 
			{ 
				// Assigning the current state does nothing. A real flip discards the stored text,
				// so turning the flag off and on again yields an empty, valid tag rather than the
				// old one.
				if (value == m_IsValidTag) 
					return ;
				m_Tag = "";
				m_IsValidTag = value; 
			}
		}

		#endregion // Tag Support

		#region UseFlowMeter Support

		[AttributeInfoPrimitive("UseFlowMeter", "", "IsValidUseFlowMeter", Conversions.ConversionType.Boolean, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool UseFlowMeter 
		{
			get 
			{
			    // Init marks this flag valid, so the throw only happens after IsValidUseFlowMeter
			    // has been set to false.
			    if(! m_IsValidUseFlowMeter)
					throw new LtInvalidStateException("The Property UseFlowMeter is not valid. Set UseFlowMeterValid = true");
				return m_UseFlowMeter;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "UseFlowMeter", m_UseFlowMeter, value);
				m_IsValidUseFlowMeter = true;
				m_UseFlowMeter = value;
				NotifyPropertyChanged("UseFlowMeter");
			}
		}
		public bool IsValidUseFlowMeter 
		{ 
			get 
			{ 
				return m_IsValidUseFlowMeter; 
			} 
			set 
			{ 
				// A flip in either direction resets the value to false, the same default Init
				// uses.
				if (value == m_IsValidUseFlowMeter) 
					return ;
				m_UseFlowMeter = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidUseFlowMeter = value; 
			}
		}

		#endregion // UseFlowMeter Support

		#region ReregisterAutomaticallyWithinSec Support

		[AttributeInfoPrimitive("ReregisterAutomaticallyWithinSec", "", "IsValidReregisterAutomaticallyWithinSec", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public int ReregisterAutomaticallyWithinSec 
		{
			get 
			{
			    if(! m_IsValidReregisterAutomaticallyWithinSec)
					throw new LtInvalidStateException("The Property ReregisterAutomaticallyWithinSec is not valid. Set ReregisterAutomaticallyWithinSecValid = true");
				return m_ReregisterAutomaticallyWithinSec;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ReregisterAutomaticallyWithinSec", m_ReregisterAutomaticallyWithinSec, value);
				m_IsValidReregisterAutomaticallyWithinSec = true;
				m_ReregisterAutomaticallyWithinSec = value;
				NotifyPropertyChanged("ReregisterAutomaticallyWithinSec");
			}
		}
		public bool IsValidReregisterAutomaticallyWithinSec 
		{ 
			get 
			{ 
				return m_IsValidReregisterAutomaticallyWithinSec; 
			} 
			set 
			{ 
				// A flip in either direction resets the value to 0; for example, a stored 30
				// becomes 0 whichever way the flag changes.
				if (value == m_IsValidReregisterAutomaticallyWithinSec) 
					return ;
				m_ReregisterAutomaticallyWithinSec = Conversions.i4FromString("0", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidReregisterAutomaticallyWithinSec = value; 
			}
		}

		#endregion // ReregisterAutomaticallyWithinSec Support

		#region InRangeDialogTimeoutSeconds Support

		[AttributeInfoPrimitive("InRangeDialogTimeoutSeconds", "", "IsValidInRangeDialogTimeoutSeconds", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "5")]
		public int InRangeDialogTimeoutSeconds 
		{
			get 
			{
			    if(! m_IsValidInRangeDialogTimeoutSeconds)
					throw new LtInvalidStateException("The Property InRangeDialogTimeoutSeconds is not valid. Set InRangeDialogTimeoutSecondsValid = true");
				return m_InRangeDialogTimeoutSeconds;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "InRangeDialogTimeoutSeconds", m_InRangeDialogTimeoutSeconds, value);
				m_IsValidInRangeDialogTimeoutSeconds = true;
				m_InRangeDialogTimeoutSeconds = value;
				NotifyPropertyChanged("InRangeDialogTimeoutSeconds");
			}
		}
		public bool IsValidInRangeDialogTimeoutSeconds 
		{ 
			get 
			{ 
				return m_IsValidInRangeDialogTimeoutSeconds; 
			} 
			set 
			{ 
				// Example: after InRangeDialogTimeoutSeconds = 12, setting this flag to false
				// stores 5 and makes the getter throw; setting it true again reads 5, not 12.
				if (value == m_IsValidInRangeDialogTimeoutSeconds) 
					return ;
				m_InRangeDialogTimeoutSeconds = Conversions.i4FromString("5", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidInRangeDialogTimeoutSeconds = value; 
			}
		}

		#endregion // InRangeDialogTimeoutSeconds Support

		#region OutOfRangeDialogTimeoutSeconds Support

		[AttributeInfoPrimitive("OutOfRangeDialogTimeoutSeconds", "", "IsValidOutOfRangeDialogTimeoutSeconds", Conversions.ConversionType.Integer, null, WhitespaceUtils.WhitespaceRule.NoProcessing, "", -1, -1, "", "", "", "", -1, -1, -1, "5")]
		public int OutOfRangeDialogTimeoutSeconds 
		{
			get 
			{
			    if(! m_IsValidOutOfRangeDialogTimeoutSeconds)
					throw new LtInvalidStateException("The Property OutOfRangeDialogTimeoutSeconds is not valid. Set OutOfRangeDialogTimeoutSecondsValid = true");
				return m_OutOfRangeDialogTimeoutSeconds;
			}
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "OutOfRangeDialogTimeoutSeconds", m_OutOfRangeDialogTimeoutSeconds, value);
				m_IsValidOutOfRangeDialogTimeoutSeconds = true;
				m_OutOfRangeDialogTimeoutSeconds = value;
				NotifyPropertyChanged("OutOfRangeDialogTimeoutSeconds");
			}
		}
		public bool IsValidOutOfRangeDialogTimeoutSeconds 
		{ 
			get 
			{ 
				return m_IsValidOutOfRangeDialogTimeoutSeconds; 
			} 
			set 
			{ 
				// Follows the same reset rule as the in-range timeout: any change of the flag puts
				// the value back to 5.
				if (value == m_IsValidOutOfRangeDialogTimeoutSeconds) 
					return ;
				m_OutOfRangeDialogTimeoutSeconds = Conversions.i4FromString("5", WhitespaceUtils.WhitespaceRule.NoProcessing);
				m_IsValidOutOfRangeDialogTimeoutSeconds = value; 
			}
		}

		#endregion // OutOfRangeDialogTimeoutSeconds Support

		#region ValidAntennas Support

		/// <summary>
		/// The child element is stored by reference, not copied. The setter passes the value
		/// through Throw_IfPropertyIsNull before storing it.
		/// </summary>
		[ElementInfoSeqClsMnd("ValidAntennas", "", XmlObjectBase.XmlElementType.ElementInitialized, typeof(ValidAntennasType), true)]
		public ValidAntennasType ValidAntennas 
		{
			get 
			{
				return m_ValidAntennas;
			}
			set			
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ValidAntennas", m_ValidAntennas, value);
				Throw_IfPropertyIsNull(value, "ValidAntennas");
				// Renames the assigned object to ValidAntennas. For example, an object built with
				// new ValidAntennasType() would otherwise keep the name ValidAntennasType.
				if (value != null)
					SetElementName(value, "ValidAntennas");
				m_ValidAntennas = value;
				NotifyPropertyChanged("ValidAntennas");
			}
		}
		#endregion // ValidAntennas Support
		
		#region InRangeEvent Support

		/// <summary>
		/// Follows the same pattern as ValidAntennas, except that the assigned object is renamed to
		/// InRangeEvent.
		/// </summary>
		[ElementInfoSeqClsMnd("InRangeEvent", "", XmlObjectBase.XmlElementType.ElementInitialized, typeof(AnyViewItemType), false)]
		public AnyViewItemType InRangeEvent 
		{
			get 
			{
				return m_InRangeEvent;
			}
			set			
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "InRangeEvent", m_InRangeEvent, value);
				Throw_IfPropertyIsNull(value, "InRangeEvent");
				if (value != null)
					SetElementName(value, "InRangeEvent");
				m_InRangeEvent = value;
				NotifyPropertyChanged("InRangeEvent");
			}
		}
		#endregion // InRangeEvent Support
		#region OutOfRangeEvent Support

		/// <summary>
		/// An optional element: unlike the two above, its setter accepts null and clears the event
		/// without any null check.
		/// </summary>
		[ElementInfoSeqClsOpt("OutOfRangeEvent", "", XmlObjectBase.XmlElementType.ElementInitialized, typeof(AnyViewItemType))]
		public AnyViewItemType OutOfRangeEvent 
		{
			get 
			{
				return m_OutOfRangeEvent;
			}
			set			
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "OutOfRangeEvent", m_OutOfRangeEvent, value);
				// Only a non-null value is renamed. Null simply removes the element, and the
				// change is still recorded for undo and notified.
				if (value == null)
					m_OutOfRangeEvent = null;
				else
				{
					SetElementName(value, "OutOfRangeEvent");
					m_OutOfRangeEvent = value;
				}
				NotifyPropertyChanged("OutOfRangeEvent");
			}
		}
		#endregion // OutOfRangeEvent Support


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

        /// <summary>
        /// Each m_IsValid field pairs with the value field after it. A false flag makes that
        /// property's getter throw.
        /// </summary>
        protected bool m_IsValidTag;
        protected string m_Tag;
        protected bool m_IsValidUseFlowMeter;
        protected bool m_UseFlowMeter;
        protected bool m_IsValidReregisterAutomaticallyWithinSec;
        protected int m_ReregisterAutomaticallyWithinSec;
        protected bool m_IsValidInRangeDialogTimeoutSeconds;
        protected int m_InRangeDialogTimeoutSeconds;
        protected bool m_IsValidOutOfRangeDialogTimeoutSeconds;
        protected int m_OutOfRangeDialogTimeoutSeconds;
        /// <summary>
        /// Child elements are held by reference. Only m_OutOfRangeEvent is null in a freshly built
        /// object.
        /// </summary>
        protected ValidAntennasType m_ValidAntennas;
        protected AnyViewItemType m_InRangeEvent;
        protected AnyViewItemType m_OutOfRangeEvent;

        #endregion
	}
}
