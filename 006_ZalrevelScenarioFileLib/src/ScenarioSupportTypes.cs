/*
 * Data classes for parts of a scenario XML document, which the serialization runtime reads and
 * writes through the attributes on each class and property. The constructors shown with a body
 * store the element name and then call Init, which touches Registration.iRegistrationIndicator and
 * sets field defaults. Each value setter, apart from the IsValid flags, reports the old and new
 * value to UndoManagerAccess.UndoManager, then stores the value and raises a property change;
 * lists report through their collection classes. Clone builds a fresh object and fills it
 * directly, cloning child objects and list items.
 */
using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// A type whose only content is one list of child elements, each named itemElementName.
	/// </summary>
	public abstract class ElementListType<T> : XmlCommonBase where T : XmlObjectBase
	{
		/// <summary>
		/// Init names the list's child elements with this, so it must be set before Init is called.
		/// </summary>
		private readonly string itemElementName;
		/// <summary>
		/// Each derived class exposes this under its own name, such as HandlerCol or
		/// InputDialogCol; XmlObjectCollection reports adds and removes to the undo manager.
		/// </summary>
		protected XmlObjectCollection<T> m_Items;

		/// <summary>
		/// Derived classes pass their own element name and the child element name; HandlersType,
		/// for example, passes "Handler", so its list reads and writes Handler elements.
		/// </summary>
		protected ElementListType(string elementName, string itemElementName)
		{
			this.itemElementName = itemElementName;
			_elementName = elementName;
			Init();
		}

		protected override void Init()
		{
			// The assigned value is not used; touching the static field makes Registration's
			// static initializer, and with it the runtime registration, run before the first
			// object is set up.
			Registration.iRegistrationIndicator = 0;
			// Occurrence bounds 0 and -1 go to the collection, so the list may be empty; a new
			// collection replaces any earlier one, so calling Init again empties the list.
			m_Items = new XmlObjectCollection<T>(itemElementName, "", 0, -1, false);
		}

		public override object Clone()
		{
			// Every derived class needs a public constructor taking the element name, as both here
			// have. Items are cloned one by one, and each Add on the clone is reported to the undo
			// manager like any other list change.
			ElementListType<T> clone = (ElementListType<T>)Activator.CreateInstance(GetType(), _elementName);
			foreach (T item in m_Items)
				clone.m_Items.Add((T)item.Clone());
			return clone;
		}
	}

	/// <summary>
	/// The handlers of a phase (event view): each Handler holds the execution elements it runs.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "HandlersType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class HandlersType : ElementListType<HandlerExecutionElementsType>
	{
		public HandlersType() : this("HandlersType")
		{
		}

		public HandlersType(string elementName) : base(elementName, "Handler")
		{
		}

		[ElementInfoSeqClsCol("Handler", "", XmlObjectBase.XmlElementType.Element)]
		public XmlObjectCollection<HandlerExecutionElementsType> HandlerCol
		{
			get { return m_Items; }
		}
	}

	/// <summary>
	/// One handler a HandlerResponse switches: its name and the state (on or off) it is set to,
	/// after the delay of the response.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "HandlerType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class HandlerType : ResponseType
	{
		protected string m_Name;
		protected Enumerations.OnOffEnum m_NewState;

		public HandlerType() : base("HandlerType")
		{
		}

		public HandlerType(string elementName) : base(elementName)
		{
		}

		/// <summary>
		/// base.Init runs first for the fields ResponseType holds; after that a new handler has an
		/// empty name and the state ON.
		/// </summary>
		protected override void Init()
		{
			base.Init();
			m_Name = "";
			m_NewState = Enumerations.OnOffEnum.ON;
		}

		public override object Clone()
		{
			// The delay, its IsValid flag and this class's fields are assigned straight to the
			// fields, bypassing the setters, so these copies record nothing in the undo manager
			// and raise no property change.
			HandlerType clone = new HandlerType(_elementName);
			clone.m_Delay_Seconds = m_Delay_Seconds;
			clone.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
			clone.m_Name = m_Name;
			clone.m_NewState = m_NewState;
			return clone;
		}

		/// <summary>
		/// Name is read and written as an attribute with no namespace, with whitespace preserved.
		/// </summary>
		[AttributeInfoPrimitive("Name", "", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string Name
		{
			get { return m_Name; }
			set
			{
				// The undo record gets the old stored name and the value as passed in, before
				// whitespace handling; the stored value is whatever Preserve returns.
				UndoManagerAccess.UndoManager.OnChanged(this, "Name", m_Name, value);
				value = WhitespaceUtils.Preserve(value);
				m_Name = value;
				NotifyPropertyChanged("Name");
			}
		}

		/// <summary>
		/// Converted between text and OnOffEnum by Enumerations.OnOffEnumFromString and
		/// OnOffEnumToString.
		/// </summary>
		[AttributeInfoEnum("NewState", "", typeof(Enumerations), "OnOffEnumFromString", "OnOffEnumToString", null)]
		public Enumerations.OnOffEnum NewState
		{
			get { return m_NewState; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "NewState", m_NewState, value);
				m_NewState = value;
				NotifyPropertyChanged("NewState");
			}
		}
	}

	/// <summary>
	/// The input dialogs a scenario defines; InputDialogResponse refers to them by name.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InputDialogsType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class InputDialogsType : ElementListType<InputDialogType>
	{
		public InputDialogsType() : this("InputDialogsType")
		{
		}

		public InputDialogsType(string elementName) : base(elementName, "InputDialog")
		{
		}

		[ElementInfoSeqClsCol("InputDialog", "", XmlObjectBase.XmlElementType.Element)]
		public XmlObjectCollection<InputDialogType> InputDialogCol
		{
			get { return m_Items; }
		}
	}

	/// <summary>
	/// Response that shows an input dialog, named by Id, after Delay_Seconds.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InputDialogResponseType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class InputDialogResponseType : ResponseType
	{
		protected string m_Id;

		public InputDialogResponseType() : base("InputDialogResponseType")
		{
		}

		public InputDialogResponseType(string elementName) : base(elementName)
		{
		}

		protected override void Init()
		{
			base.Init();
			m_Id = "";
		}

		public override object Clone()
		{
			// As in HandlerType, the delay and its IsValid flag are copied with the Id straight
			// into the fields.
			InputDialogResponseType clone = new InputDialogResponseType(_elementName);
			clone.m_Delay_Seconds = m_Delay_Seconds;
			clone.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
			clone.m_Id = m_Id;
			return clone;
		}

		/// <summary>
		/// Unlike HandlerType.Name, the Id attribute is given the scenario namespace rather than an
		/// empty one.
		/// </summary>
		[AttributeInfoPrimitive("Id", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string Id
		{
			get { return m_Id; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
				value = WhitespaceUtils.Preserve(value);
				m_Id = value;
				NotifyPropertyChanged("Id");
			}
		}
	}

	/// <summary>
	/// The values a user defined variable may take, at least one.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "AllowedValuesType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class AllowedValuesType : XmlCommonBase
	{
		/// <summary>
		/// String values, each read from and written to an AllowedValue element.
		/// </summary>
		protected XmlSimpleTypeCollection<string> m_AllowedValueCol;

		public AllowedValuesType()
		{
			_elementName = "AllowedValuesType";
			Init();
		}

		public AllowedValuesType(string elementName)
		{
			_elementName = elementName;
			Init();
		}

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			// Occurrence bounds 1 and -1 go to the collection; a new object starts with no values.
			m_AllowedValueCol = new XmlSimpleTypeCollection<string>("AllowedValue", "", Conversions.ConversionType.type_string, 1, -1, null, WhitespaceUtils.WhitespaceRule.Preserve, new PrimitiveRestrictions("", -1, -1, "", "", "", "", -1, -1, -1));
		}

		public override object Clone()
		{
			AllowedValuesType clone = new AllowedValuesType(_elementName);
			// Strings are immutable, so adding the same instances gives an independent list; each
			// Add is reported to the undo manager.
			foreach (string item in m_AllowedValueCol)
				clone.m_AllowedValueCol.Add(item);
			return clone;
		}

		[ElementInfoSeqPrimCol("AllowedValue", "")]
		public XmlSimpleTypeCollection<string> AllowedValueCol
		{
			get { return m_AllowedValueCol; }
		}
	}

	/// <summary>
	/// Alarms of a monitor parameter: an optional text and severity, and a low and a high alarm limit.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "AlarmType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class AlarmType : XmlCommonBase
	{
		/// <summary>
		/// Each m_IsValid flag marks whether its optional element is present; the matching value
		/// field means nothing while the flag is false.
		/// </summary>
		protected bool m_IsValidAlarmText;
		protected string m_AlarmText;
		protected bool m_IsValidAlarmsAreSevere;
		protected bool m_AlarmsAreSevere;
		/// <summary>
		/// Null means the LowAlarm element is absent; m_HighAlarm works the same way for HighAlarm.
		/// </summary>
		protected AlarmLimitType m_LowAlarm;
		protected AlarmLimitType m_HighAlarm;

		public AlarmType()
		{
			_elementName = "AlarmType";
			Init();
		}

		public AlarmType(string elementName)
		{
			_elementName = elementName;
			Init();
		}

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			// All optional parts start absent: both flags false and both child limits null.
			m_AlarmText = "";
			m_IsValidAlarmText = false;
			m_AlarmsAreSevere = false;
			m_IsValidAlarmsAreSevere = false;
			m_LowAlarm = null;
			m_HighAlarm = null;
		}

		public override object Clone()
		{
			AlarmType clone = new AlarmType(_elementName);
			clone.m_AlarmText = m_AlarmText;
			clone.m_IsValidAlarmText = m_IsValidAlarmText;
			clone.m_AlarmsAreSevere = m_AlarmsAreSevere;
			clone.m_IsValidAlarmsAreSevere = m_IsValidAlarmsAreSevere;
			// The child limits are cloned, not shared, so changing the clone's LowAlarm leaves the
			// original's alone.
			clone.m_LowAlarm = m_LowAlarm == null ? null : (AlarmLimitType)m_LowAlarm.Clone();
			clone.m_HighAlarm = m_HighAlarm == null ? null : (AlarmLimitType)m_HighAlarm.Clone();
			return clone;
		}

		[ElementInfoSeqPrimOpt("AlarmText", "", "IsValidAlarmText", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string AlarmText
		{
			get
			{
				// Reading an absent AlarmText throws instead of returning the empty default, so
				// check IsValidAlarmText first.
				if (!m_IsValidAlarmText)
					throw new LtInvalidStateException("The Property AlarmText is not valid. Set AlarmTextValid = true");
				return m_AlarmText;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "AlarmText", m_AlarmText, value);
				value = WhitespaceUtils.Preserve(value);
				// Setting any value, even the empty string, marks the element present.
				m_IsValidAlarmText = true;
				m_AlarmText = value;
				NotifyPropertyChanged("AlarmText");
			}
		}

		public bool IsValidAlarmText
		{
			get { return m_IsValidAlarmText; }
			// Only a change of the flag does anything, and it resets the text to "" either way:
			// with IsValidAlarmText true and text "High", setting false and then true leaves "",
			// not "High". This setter reports nothing to the undo manager and raises no property
			// change.
			set
			{
				if (value != m_IsValidAlarmText)
				{
					m_AlarmText = "";
					m_IsValidAlarmText = value;
				}
			}
		}

		[ElementInfoSeqPrimOpt("AlarmsAreSevere", "", "IsValidAlarmsAreSevere", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public bool AlarmsAreSevere
		{
			get
			{
				if (!m_IsValidAlarmsAreSevere)
					throw new LtInvalidStateException("The Property AlarmsAreSevere is not valid. Set AlarmsAreSevereValid = true");
				return m_AlarmsAreSevere;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "AlarmsAreSevere", m_AlarmsAreSevere, value);
				m_IsValidAlarmsAreSevere = true;
				m_AlarmsAreSevere = value;
				NotifyPropertyChanged("AlarmsAreSevere");
			}
		}

		public bool IsValidAlarmsAreSevere
		{
			get { return m_IsValidAlarmsAreSevere; }
			set
			{
				// Works like IsValidAlarmText: a flag change resets the value to false, with no
				// undo record and no notification.
				if (value != m_IsValidAlarmsAreSevere)
				{
					m_AlarmsAreSevere = false;
					m_IsValidAlarmsAreSevere = value;
				}
			}
		}

		[ElementInfoSeqClsOpt("LowAlarm", "", XmlObjectBase.XmlElementType.Element, typeof(AlarmLimitType))]
		public AlarmLimitType LowAlarm
		{
			get { return m_LowAlarm; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "LowAlarm", m_LowAlarm, value);
				// Null removes the optional element; any other object is first given the element
				// name LowAlarm through SetElementName, and the undo record is taken before that.
				if (value == null)
					m_LowAlarm = null;
				else
				{
					SetElementName(value, "LowAlarm");
					m_LowAlarm = value;
				}
				NotifyPropertyChanged("LowAlarm");
			}
		}

		[ElementInfoSeqClsOpt("HighAlarm", "", XmlObjectBase.XmlElementType.Element, typeof(AlarmLimitType))]
		public AlarmLimitType HighAlarm
		{
			get { return m_HighAlarm; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "HighAlarm", m_HighAlarm, value);
				if (value == null)
					m_HighAlarm = null;
				else
				{
					SetElementName(value, "HighAlarm");
					m_HighAlarm = value;
				}
				NotifyPropertyChanged("HighAlarm");
			}
		}
	}

	/// <summary>
	/// Range, step and default of one alarm limit.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "AlarmLimitType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class AlarmLimitType : XmlCommonBase
	{
		/// <summary>
		/// Four mandatory elements, each converted as a double; a new limit has all four at 0.
		/// </summary>
		protected double m_MinValue;
		protected double m_MaxValue;
		protected double m_StepSize;
		protected double m_DefaultAlarmLimit;

		public AlarmLimitType()
		{
			_elementName = "AlarmLimitType";
			Init();
		}

		public AlarmLimitType(string elementName)
		{
			_elementName = elementName;
			Init();
		}

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			m_MinValue = 0;
			m_MaxValue = 0;
			m_StepSize = 0;
			m_DefaultAlarmLimit = 0;
		}

		public override object Clone()
		{
			// The class has only value fields, so a field-by-field copy is already a full copy.
			AlarmLimitType clone = new AlarmLimitType(_elementName);
			clone.m_MinValue = m_MinValue;
			clone.m_MaxValue = m_MaxValue;
			clone.m_StepSize = m_StepSize;
			clone.m_DefaultAlarmLimit = m_DefaultAlarmLimit;
			return clone;
		}

		[ElementInfoSeqPrimMnd("MinValue", "", null, Conversions.ConversionType.type_r8, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public double MinValue
		{
			get { return m_MinValue; }
			// Any double is stored as given; no setter here compares MinValue, MaxValue, StepSize
			// and DefaultAlarmLimit with each other.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MinValue", m_MinValue, value);
				m_MinValue = value;
				NotifyPropertyChanged("MinValue");
			}
		}

		[ElementInfoSeqPrimMnd("MaxValue", "", null, Conversions.ConversionType.type_r8, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public double MaxValue
		{
			get { return m_MaxValue; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MaxValue", m_MaxValue, value);
				m_MaxValue = value;
				NotifyPropertyChanged("MaxValue");
			}
		}

		[ElementInfoSeqPrimMnd("StepSize", "", null, Conversions.ConversionType.type_r8, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public double StepSize
		{
			get { return m_StepSize; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "StepSize", m_StepSize, value);
				m_StepSize = value;
				NotifyPropertyChanged("StepSize");
			}
		}

		[ElementInfoSeqPrimMnd("DefaultAlarmLimit", "", null, Conversions.ConversionType.type_r8, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public double DefaultAlarmLimit
		{
			get { return m_DefaultAlarmLimit; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DefaultAlarmLimit", m_DefaultAlarmLimit, value);
				m_DefaultAlarmLimit = value;
				NotifyPropertyChanged("DefaultAlarmLimit");
			}
		}
	}

	/// <summary>
	/// Initial event values of a scenario; no caller reads or sets any member, so it holds none.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InitialEventValuesType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class InitialEventValuesType : XmlCommonBase
	{
		public InitialEventValuesType()
		{
			_elementName = "InitialEventValuesType";
			Init();
		}

		public InitialEventValuesType(string elementName)
		{
			_elementName = elementName;
			Init();
		}

		protected override void Init()
		{
			// There are no fields to reset; Init only triggers registration.
			Registration.iRegistrationIndicator = 0;
		}

		public override object Clone()
		{
			// With no content, a clone is a new object carrying the same element name.
			return new InitialEventValuesType(_elementName);
		}
	}

}
