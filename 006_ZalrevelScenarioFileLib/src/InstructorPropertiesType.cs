/*
 * Holds twelve optional settings (eight booleans, three unsigned numbers and one text value) for
 * one element of a scenario XML document. A runtime library maps each setting to an optional child
 * element through the attribute on its property. Each setting is a value field paired with a
 * presence flag. Assigning a value does four things in order: it records the old and new value
 * with the shared undo manager, marks the setting present, stores the value and raises a change
 * notification. Reading a value whose flag is false throws, and toggling presence through the
 * matching IsValid property resets the value to its default.
 */
using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// The element's children are described as a sequence, and the class is registered under the
	/// same namespace string that TargetNamespace and Namespace return.
	/// </summary>
	[LiquidTechnologies.Runtime.XmlObjectInfo( XmlElementGroupType.Sequence, XmlElementType.Element, "InstructorPropertiesType", "http://www.zalrevel.com/Scenario", true, false, false )]
	public class InstructorPropertiesType : Zalrevel.ScenarioFile.XmlCommonBase
	{
		/// <summary>
		/// Each setting uses two fields: m_IsValidX says whether the element is present, and m_X
		/// holds its value. While the flag is false, the value stays at its Init default. The
		/// public X and IsValidX properties read and write these pairs, and Clone copies them field
		/// by field.
		/// </summary>
		protected bool m_IsValidCritical;
		protected bool m_Critical;
		protected bool m_IsValidCount;
		protected uint m_Count;
		protected bool m_IsValidHighlight;
		protected bool m_Highlight;
		protected bool m_IsValidTrigger;
		protected bool m_Trigger;
		protected bool m_IsValidPartialTrigger;
		protected bool m_PartialTrigger;
		protected bool m_IsValidCanAutoTrigger;
		protected bool m_CanAutoTrigger;
		protected bool m_IsValidChecked;
		protected bool m_Checked;
		protected bool m_IsValidCheckable;
		protected bool m_Checkable;
		protected bool m_IsValidShowOnceInView;
		protected bool m_ShowOnceInView;
		protected bool m_IsValidHideWhenTimeInView_Seconds;
		protected uint m_HideWhenTimeInView_Seconds;
		protected bool m_IsValidEventInfo;
		/// <summary>
		/// The only text setting; its setter passes the value through the Preserve whitespace rule
		/// instead of collapsing it.
		/// </summary>
		protected string m_EventInfo;
		protected bool m_IsValidColorIndex;
		protected uint m_ColorIndex;

		/// <summary>
		/// Uses the type's own name as the element name; the other constructor lets a caller give
		/// this content a different element name.
		/// </summary>
		public InstructorPropertiesType()
		{
			_elementName = "InstructorPropertiesType";
			Init();
		}

		public InstructorPropertiesType(string elementName)
		{
			_elementName = elementName;
			Init();
		}

		/// <summary>
		/// Puts every setting in the absent state with its default value. Both constructors call
		/// this, so a fresh instance reports every IsValid property as false, and every value
		/// getter throws until a value is assigned. Booleans and counts get their defaults by
		/// parsing the same default text their attributes carry: "false" gives false and "0" gives
		/// 0.
		/// </summary>
		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			m_Critical = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidCritical = false;
			m_Count = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidCount = false;
			m_Highlight = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidHighlight = false;
			m_Trigger = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidTrigger = false;
			m_PartialTrigger = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidPartialTrigger = false;
			m_CanAutoTrigger = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidCanAutoTrigger = false;
			m_Checked = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidChecked = false;
			m_Checkable = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidCheckable = false;
			m_ShowOnceInView = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidShowOnceInView = false;
			m_HideWhenTimeInView_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidHideWhenTimeInView_Seconds = false;
			// EventInfo and ColorIndex take literal defaults; their attributes give no default
			// text.
			m_EventInfo = "";
			m_IsValidEventInfo = false;
			m_ColorIndex = 0;
			m_IsValidColorIndex = false;
		}

		#region ICloneable Members

		/// <summary>
		/// Builds a new instance under the same element name, whose constructor has already run
		/// Init, then copies every value and presence flag. The copy therefore reads and reports
		/// presence exactly like the source. Every copied field is a value type or a string, so
		/// later assignments on either object do not show in the other.
		/// </summary>
		public override object Clone()
		{
			InstructorPropertiesType o;

			o = new InstructorPropertiesType(_elementName);
			o.m_Critical = m_Critical;
			o.m_IsValidCritical = m_IsValidCritical;
			o.m_Count = m_Count;
			o.m_IsValidCount = m_IsValidCount;
			o.m_Highlight = m_Highlight;
			o.m_IsValidHighlight = m_IsValidHighlight;
			o.m_Trigger = m_Trigger;
			o.m_IsValidTrigger = m_IsValidTrigger;
			o.m_PartialTrigger = m_PartialTrigger;
			o.m_IsValidPartialTrigger = m_IsValidPartialTrigger;
			o.m_CanAutoTrigger = m_CanAutoTrigger;
			o.m_IsValidCanAutoTrigger = m_IsValidCanAutoTrigger;
			o.m_Checked = m_Checked;
			o.m_IsValidChecked = m_IsValidChecked;
			o.m_Checkable = m_Checkable;
			o.m_IsValidCheckable = m_IsValidCheckable;
			o.m_ShowOnceInView = m_ShowOnceInView;
			o.m_IsValidShowOnceInView = m_IsValidShowOnceInView;
			o.m_HideWhenTimeInView_Seconds = m_HideWhenTimeInView_Seconds;
			o.m_IsValidHideWhenTimeInView_Seconds = m_IsValidHideWhenTimeInView_Seconds;
			o.m_EventInfo = m_EventInfo;
			o.m_IsValidEventInfo = m_IsValidEventInfo;
			o.m_ColorIndex = m_ColorIndex;
			o.m_IsValidColorIndex = m_IsValidColorIndex;
			return o;
		}

		#endregion

		/// <summary>
		/// This namespace string matches the one in the class attribute and the one returned by
		/// Namespace.
		/// </summary>
		protected override string TargetNamespace
		{
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		/// <summary>
		/// Names the Critical child element and IsValidCritical as its presence property, and sets
		/// a boolean conversion with whitespace collapsed. "false" is the default text, the same
		/// text Init and IsValidCritical parse for the reset value.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "Critical", "", "IsValidCritical", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool Critical
		{
			// Throws rather than returning false when the element is absent, so callers must check
			// IsValidCritical first; on a new instance this throws.
			get
			{
				if( !m_IsValidCritical ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property Critical is not valid. Set CriticalValid = true" );
				return m_Critical;
			}
			// The undo manager is called before the field changes so it still sees the old value.
			// The notification comes last, after the flag is set, so a listener that reads
			// Critical gets the new value instead of an exception.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "Critical", m_Critical, value );
				m_IsValidCritical = true;
				m_Critical = value;
				NotifyPropertyChanged("Critical");
			}
		}

		/// <summary>
		/// Changing presence resets the value to false whichever way it goes, and assigning the
		/// flag's current value does nothing. This path records no undo entry and raises no change
		/// notification.
		/// </summary>
		public bool IsValidCritical
		{
			get
			{
				return m_IsValidCritical;
			}
			set
			{
				if( value != m_IsValidCritical )
				{
					m_Critical = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidCritical = value;
				}
			}
		}

		/// <summary>
		/// Count is converted as an unsigned 32-bit integer, with "0" as its default text.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "Count", "", "IsValidCount", null, Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint Count
		{
			get
			{
				if( !m_IsValidCount ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property Count is not valid. Set CountValid = true" );
				return m_Count;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "Count", m_Count, value );
				m_IsValidCount = true;
				m_Count = value;
				NotifyPropertyChanged("Count");
			}
		}

		/// <summary>
		/// Worked trace: a new instance has IsValidCount false. Setting Count = 5 makes
		/// IsValidCount true and Count 5. Setting IsValidCount = true again changes nothing, and
		/// Count stays 5. Setting IsValidCount = false resets the value to 0 and makes the getter
		/// throw. Setting it true once more leaves Count readable as 0.
		/// </summary>
		public bool IsValidCount
		{
			get
			{
				return m_IsValidCount;
			}
			set
			{
				if( value != m_IsValidCount )
				{
					m_Count = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidCount = value;
				}
			}
		}

		/// <summary>
		/// Follows the same presence and default pattern as Critical, for the Highlight element.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "Highlight", "", "IsValidHighlight", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool Highlight
		{
			get
			{
				if( !m_IsValidHighlight ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property Highlight is not valid. Set HighlightValid = true" );
				return m_Highlight;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "Highlight", m_Highlight, value );
				m_IsValidHighlight = true;
				m_Highlight = value;
				NotifyPropertyChanged("Highlight");
			}
		}

		/// <summary>
		/// Resets Highlight to false on any change of presence; repeating the current flag keeps
		/// the stored value.
		/// </summary>
		public bool IsValidHighlight
		{
			get
			{
				return m_IsValidHighlight;
			}
			set
			{
				if( value != m_IsValidHighlight )
				{
					m_Highlight = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidHighlight = value;
				}
			}
		}

		/// <summary>
		/// Same pattern as Critical for the Trigger element, with "false" as default text.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "Trigger", "", "IsValidTrigger", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool Trigger
		{
			get
			{
				if( !m_IsValidTrigger ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property Trigger is not valid. Set TriggerValid = true" );
				return m_Trigger;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "Trigger", m_Trigger, value );
				m_IsValidTrigger = true;
				m_Trigger = value;
				NotifyPropertyChanged("Trigger");
			}
		}

		public bool IsValidTrigger
		{
			get
			{
				return m_IsValidTrigger;
			}
			set
			{
				if( value != m_IsValidTrigger )
				{
					m_Trigger = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidTrigger = value;
				}
			}
		}

		/// <summary>
		/// Same pattern for PartialTrigger; it is stored independently of Trigger, and no code here
		/// links the two.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "PartialTrigger", "", "IsValidPartialTrigger", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool PartialTrigger
		{
			get
			{
				if( !m_IsValidPartialTrigger ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property PartialTrigger is not valid. Set PartialTriggerValid = true" );
				return m_PartialTrigger;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "PartialTrigger", m_PartialTrigger, value );
				m_IsValidPartialTrigger = true;
				m_PartialTrigger = value;
				NotifyPropertyChanged("PartialTrigger");
			}
		}

		public bool IsValidPartialTrigger
		{
			get
			{
				return m_IsValidPartialTrigger;
			}
			set
			{
				if( value != m_IsValidPartialTrigger )
				{
					m_PartialTrigger = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidPartialTrigger = value;
				}
			}
		}

		/// <summary>
		/// Same pattern for CanAutoTrigger; its value is independent of Trigger and PartialTrigger
		/// in this class.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "CanAutoTrigger", "", "IsValidCanAutoTrigger", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool CanAutoTrigger
		{
			get
			{
				if( !m_IsValidCanAutoTrigger ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property CanAutoTrigger is not valid. Set CanAutoTriggerValid = true" );
				return m_CanAutoTrigger;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "CanAutoTrigger", m_CanAutoTrigger, value );
				m_IsValidCanAutoTrigger = true;
				m_CanAutoTrigger = value;
				NotifyPropertyChanged("CanAutoTrigger");
			}
		}

		public bool IsValidCanAutoTrigger
		{
			get
			{
				return m_IsValidCanAutoTrigger;
			}
			set
			{
				if( value != m_IsValidCanAutoTrigger )
				{
					m_CanAutoTrigger = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidCanAutoTrigger = value;
				}
			}
		}

		/// <summary>
		/// The XML element and the undo entry use the name Checked, while the C# property is
		/// checked_ and its change notification carries "checked_". Listeners bound by property
		/// name must use checked_.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "Checked", "", "IsValidChecked", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool checked_
		{
			get
			{
				if( !m_IsValidChecked ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property checked_ is not valid. Set checked_Valid = true" );
				return m_Checked;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "Checked", m_Checked, value );
				m_IsValidChecked = true;
				m_Checked = value;
				NotifyPropertyChanged("checked_");
			}
		}

		/// <summary>
		/// The presence property keeps the element name, IsValidChecked, rather than the property
		/// name.
		/// </summary>
		public bool IsValidChecked
		{
			get
			{
				return m_IsValidChecked;
			}
			set
			{
				if( value != m_IsValidChecked )
				{
					m_Checked = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidChecked = value;
				}
			}
		}

		/// <summary>
		/// Same pattern for Checkable; nothing here ties it to checked_.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "Checkable", "", "IsValidCheckable", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool Checkable
		{
			get
			{
				if( !m_IsValidCheckable ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property Checkable is not valid. Set CheckableValid = true" );
				return m_Checkable;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "Checkable", m_Checkable, value );
				m_IsValidCheckable = true;
				m_Checkable = value;
				NotifyPropertyChanged("Checkable");
			}
		}

		public bool IsValidCheckable
		{
			get
			{
				return m_IsValidCheckable;
			}
			set
			{
				if( value != m_IsValidCheckable )
				{
					m_Checkable = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidCheckable = value;
				}
			}
		}

		/// <summary>
		/// Same pattern for ShowOnceInView, defaulting to false when absent or reset.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "ShowOnceInView", "", "IsValidShowOnceInView", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool ShowOnceInView
		{
			get
			{
				if( !m_IsValidShowOnceInView ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property ShowOnceInView is not valid. Set ShowOnceInViewValid = true" );
				return m_ShowOnceInView;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "ShowOnceInView", m_ShowOnceInView, value );
				m_IsValidShowOnceInView = true;
				m_ShowOnceInView = value;
				NotifyPropertyChanged("ShowOnceInView");
			}
		}

		public bool IsValidShowOnceInView
		{
			get
			{
				return m_IsValidShowOnceInView;
			}
			set
			{
				if( value != m_IsValidShowOnceInView )
				{
					m_ShowOnceInView = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidShowOnceInView = value;
				}
			}
		}

		/// <summary>
		/// An unsigned 32-bit count with "0" as default text; toggling presence resets it to 0.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "HideWhenTimeInView_Seconds", "", "IsValidHideWhenTimeInView_Seconds", null, Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint HideWhenTimeInView_Seconds
		{
			get
			{
				if( !m_IsValidHideWhenTimeInView_Seconds ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property HideWhenTimeInView_Seconds is not valid. Set HideWhenTimeInView_SecondsValid = true" );
				return m_HideWhenTimeInView_Seconds;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "HideWhenTimeInView_Seconds", m_HideWhenTimeInView_Seconds, value );
				m_IsValidHideWhenTimeInView_Seconds = true;
				m_HideWhenTimeInView_Seconds = value;
				NotifyPropertyChanged("HideWhenTimeInView_Seconds");
			}
		}

		public bool IsValidHideWhenTimeInView_Seconds
		{
			get
			{
				return m_IsValidHideWhenTimeInView_Seconds;
			}
			set
			{
				if( value != m_IsValidHideWhenTimeInView_Seconds )
				{
					m_HideWhenTimeInView_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidHideWhenTimeInView_Seconds = value;
				}
			}
		}

		/// <summary>
		/// Uses the Preserve whitespace rule and gives no default text, so a reset sets the field
		/// to an empty string instead of parsing a default.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "EventInfo", "", "IsValidEventInfo", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string EventInfo
		{
			get
			{
				if( !m_IsValidEventInfo ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property EventInfo is not valid. Set EventInfoValid = true" );
				return m_EventInfo;
			}
			// The undo entry records the incoming text before whitespace processing, while the
			// stored and later returned value is the result of WhitespaceUtils.Preserve.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "EventInfo", m_EventInfo, value );
				value = WhitespaceUtils.Preserve( value );
				m_IsValidEventInfo = true;
				m_EventInfo = value;
				NotifyPropertyChanged("EventInfo");
			}
		}

		public bool IsValidEventInfo
		{
			get
			{
				return m_IsValidEventInfo;
			}
			set
			{
				// Any change of presence resets the text to an empty string.
				if( value != m_IsValidEventInfo )
				{
					m_EventInfo = "";
					m_IsValidEventInfo = value;
				}
			}
		}

		/// <summary>
		/// Unsigned 32-bit value with no default text in the attribute; Init and the reset both use
		/// a literal 0.
		/// </summary>
		[LiquidTechnologies.Runtime.ElementInfoSeqPrimOpt( "ColorIndex", "", "IsValidColorIndex", null, Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public uint ColorIndex
		{
			get
			{
				if( !m_IsValidColorIndex ) throw new LiquidTechnologies.Runtime.LtInvalidStateException( "The Property ColorIndex is not valid. Set ColorIndexValid = true" );
				return m_ColorIndex;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged( this, "ColorIndex", m_ColorIndex, value );
				m_IsValidColorIndex = true;
				m_ColorIndex = value;
				NotifyPropertyChanged("ColorIndex");
			}
		}

		/// <summary>
		/// Toggling presence sets ColorIndex back to 0; a stored index is lost when presence is
		/// cleared.
		/// </summary>
		public bool IsValidColorIndex
		{
			get
			{
				return m_IsValidColorIndex;
			}
			set
			{
				if( value != m_IsValidColorIndex )
				{
					m_ColorIndex = 0;
					m_IsValidColorIndex = value;
				}
			}
		}

		/// <summary>
		/// Returns the same namespace string as TargetNamespace and the class attribute.
		/// </summary>
		public override String Namespace
		{
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		/// <summary>
		/// Returns this instance itself as the runtime's base object.
		/// </summary>
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
		{
			return this;
		}
	}
}
