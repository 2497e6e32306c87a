/*
 * Represents an XML element in the Scenario namespace that has two boolean attributes and at most
 * one child element, chosen from eight event or view-item types. Each child setter first reports
 * the old and new value to the undo manager. It then calls ClearChoice, which empties all eight
 * child slots and records the selected property name, stores the new child and names its XML
 * element, and raises a property-changed notification. Each attribute has a validity flag: its
 * getter throws while the flag is false, and changing the flag resets the value to its default.
 * Clone copies both attributes and flags, plus a deep copy of whichever child is set.
 */
namespace Zalrevel.ScenarioFileLib
{
	using System;
	using System.Windows;
	using LiquidTechnologies.Runtime;
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Choice, XmlObjectBase.XmlElementType.Element, "AnyViewItemType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class AnyViewItemType : Zalrevel.ScenarioFile.XmlCommonBase
	{
		protected bool m_IsValidIncludeInView;
		protected bool m_IncludeInView;
		protected bool m_IsValidPreselectInView;
		protected bool m_PreselectInView;
		protected IEventType m_Event;
		protected DrugEventType m_DrugEvent;
		protected BoolEventType m_BoolEvent;
		protected IntEventType m_IntEvent;
		protected DoubleEventType m_DoubleEvent;
		protected EnumEventType m_EnumEvent;
		protected StringEventType m_StringEvent;
		protected CompositeViewItemType m_CompositeViewItem;
		
		/// <summary>
		/// Name of the property whose child is currently selected, such as "DrugEvent" or "event_";
		/// empty when no child is selected.
		/// </summary>
		protected string _validElement;
		public AnyViewItemType()
		{
			_elementName = "AnyViewItemType";
			Init();
		}
		
		public AnyViewItemType(string elementName)
		{
			_elementName = elementName;
			Init();
		}
		
		protected override void Init()
		{
			// Writes a static field, so every construction of this type resets it for all code
			// that reads it.
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			// These defaults come from the same strings as the attribute metadata defaults below,
			// "true" for IncludeInView and "false" for PreselectInView, so a fresh object matches
			// an absent attribute.
			m_IncludeInView = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidIncludeInView = true;
			m_PreselectInView = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
			m_IsValidPreselectInView = true;
			m_Event = null;
			m_DrugEvent = null;
			m_BoolEvent = null;
			m_IntEvent = null;
			m_DoubleEvent = null;
			m_EnumEvent = null;
			m_StringEvent = null;
			m_CompositeViewItem = null;
			_validElement = "";
		}
		/// <summary>
		/// Nulls every child slot so that only one child can be set after any child setter runs;
		/// the caller passes the property name it is about to fill, or "" when it is clearing.
		/// </summary>
		protected void ClearChoice(string selectedElement)
		{
			m_Event = null;
			m_DrugEvent = null;
			m_BoolEvent = null;
			m_IntEvent = null;
			m_DoubleEvent = null;
			m_EnumEvent = null;
			m_StringEvent = null;
			m_CompositeViewItem = null;
			_validElement = selectedElement;
		}
		
		/// <summary>
		/// Builds the copy with the same element name, so Init runs on it first, and then
		/// overwrites every field. Non-null children are cloned rather than shared, so editing the
		/// copy's child leaves this object's child unchanged.
		/// </summary>
		public override object Clone()
		{
			AnyViewItemType res = new AnyViewItemType(_elementName);
			res.m_IncludeInView = m_IncludeInView;
			res.m_IsValidIncludeInView = m_IsValidIncludeInView;
			res.m_PreselectInView = m_PreselectInView;
			res.m_IsValidPreselectInView = m_IsValidPreselectInView;
			res.m_Event = null;
			if (m_Event != null)
			    res.m_Event = (IEventType)((ICloneable)m_Event).Clone();
			res.m_DrugEvent = null;
			if (m_DrugEvent != null)
			    res.m_DrugEvent = (DrugEventType)m_DrugEvent.Clone();
			res.m_BoolEvent = null;
			if (m_BoolEvent != null)
			    res.m_BoolEvent = (BoolEventType)m_BoolEvent.Clone();
			res.m_IntEvent = null;
			if (m_IntEvent != null)
			    res.m_IntEvent = (IntEventType)m_IntEvent.Clone();
			res.m_DoubleEvent = null;
			if (m_DoubleEvent != null)
			    res.m_DoubleEvent = (DoubleEventType)m_DoubleEvent.Clone();
			res.m_EnumEvent = null;
			if (m_EnumEvent != null)
			    res.m_EnumEvent = (EnumEventType)m_EnumEvent.Clone();
			res.m_StringEvent = null;
			if (m_StringEvent != null)
			    res.m_StringEvent = (StringEventType)m_StringEvent.Clone();
			res.m_CompositeViewItem = null;
			if (m_CompositeViewItem != null)
			    res.m_CompositeViewItem = (CompositeViewItemType)m_CompositeViewItem.Clone();
			res._validElement = _validElement;
			return res;
		}
		
		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }
		
		[AttributeInfoPrimitiveAttribute("IncludeInView", "", "IsValidIncludeInView", Conversions.ConversionType.type_boolean, (string)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "true")]
		public bool IncludeInView
		{
			get
			{
				// Reading while the flag is false throws; for example, after IsValidIncludeInView
				// = false, any read of IncludeInView fails until the setter or the flag sets it
				// valid again.
				if (!m_IsValidIncludeInView)
				    throw new LtInvalidStateException("The Property IncludeInView is not valid. Set IncludeInViewValid = true");
				return m_IncludeInView;
			}
			set
			{
				// The undo manager receives the old value before the field changes; assigning
				// always marks the attribute valid, even when the value is the same.
				UndoManagerAccess.UndoManager.OnChanged(this, "IncludeInView", m_IncludeInView, value);
				m_IsValidIncludeInView = true;
				m_IncludeInView = value;
				NotifyPropertyChanged("IncludeInView");
			}
		}
		
		public bool IsValidIncludeInView
		{
			get { return m_IsValidIncludeInView; }
			set
			{
				// Acts only when the flag actually changes, and resets the value to "true" in both
				// directions. For example, IncludeInView = false followed by IsValidIncludeInView
				// = false and then true gives true, not false. No undo entry or change
				// notification is raised here.
				if (value != m_IsValidIncludeInView)
				{
					m_IncludeInView = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidIncludeInView = value;
				}
			}
		}
		
		[AttributeInfoPrimitiveAttribute("PreselectInView", "", "IsValidPreselectInView", Conversions.ConversionType.type_boolean, (string)null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "false")]
		public bool PreselectInView
		{
			get
			{
				if (!m_IsValidPreselectInView)
				    throw new LtInvalidStateException("The Property PreselectInView is not valid. Set PreselectInViewValid = true");
				return m_PreselectInView;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "PreselectInView", m_PreselectInView, value);
				m_IsValidPreselectInView = true;
				m_PreselectInView = value;
				NotifyPropertyChanged("PreselectInView");
			}
		}
		
		public bool IsValidPreselectInView
		{
			get { return m_IsValidPreselectInView; }
			set
			{
				// Same reset rule as IsValidIncludeInView, but with the default "false".
				if (value != m_IsValidPreselectInView)
				{
					m_PreselectInView = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					m_IsValidPreselectInView = value;
				}
			}
		}
		
		/// <summary>
		/// The concrete type cannot be known from the interface, so reading uses the class
		/// factory's IEventTypeCreateObject method to create the object.
		/// </summary>
		[ElementInfoChoiceAbsClsOptAttribute("Event", "", XmlObjectBase.XmlElementType.Element, typeof(Zalrevel.ScenarioFile.ClassFactory), "IEventTypeCreateObject")]
		public IEventType event_
		{
			get { return m_Event; }
			set
			{
				// The undo call must come before ClearChoice, because ClearChoice nulls m_Event
				// and the old value would be lost.
				UndoManagerAccess.UndoManager.OnChanged(this, "event_", m_Event, value);
				ClearChoice((value == null) ? "" : "event_");
				if (value == null)
				    m_Event = null;
				else
				{
					m_Event = value;
					// The interface does not expose the element naming itself, so GetBase supplies
					// the underlying object, which is named "Event".
					SetElementName(value.GetBase(), "Event");
				}
				NotifyPropertyChanged("event_");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("DrugEvent", "", XmlObjectBase.XmlElementType.Element, typeof(DrugEventType))]
		public DrugEventType DrugEvent
		{
			get { return m_DrugEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DrugEvent", m_DrugEvent, value);
				// Choosing this child drops any other. If BoolEvent was set, assigning DrugEvent
				// nulls m_BoolEvent and ChoiceSelectedElement becomes "DrugEvent", but only a
				// DrugEvent change notification is raised.
				ClearChoice((value == null) ? "" : "DrugEvent");
				if (value == null)
				    m_DrugEvent = null;
				else
				{
					// Sets the XML element name of the child to "DrugEvent" so that it is written
					// under that tag.
					SetElementName(value, "DrugEvent");
					m_DrugEvent = value;
				}
				NotifyPropertyChanged("DrugEvent");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("BoolEvent", "", XmlObjectBase.XmlElementType.Element, typeof(BoolEventType))]
		public BoolEventType BoolEvent
		{
			get { return m_BoolEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "BoolEvent", m_BoolEvent, value);
				// Assigning null clears every child and leaves ChoiceSelectedElement empty, not
				// just this one slot.
				ClearChoice((value == null) ? "" : "BoolEvent");
				if (value == null)
				    m_BoolEvent = null;
				else
				{
					SetElementName(value, "BoolEvent");
					m_BoolEvent = value;
				}
				NotifyPropertyChanged("BoolEvent");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("IntEvent", "", XmlObjectBase.XmlElementType.Element, typeof(IntEventType))]
		public IntEventType IntEvent
		{
			get { return m_IntEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "IntEvent", m_IntEvent, value);
				// As with the other choices, this clears all siblings and records "IntEvent" as
				// the selection.
				ClearChoice((value == null) ? "" : "IntEvent");
				if (value == null)
				    m_IntEvent = null;
				else
				{
					SetElementName(value, "IntEvent");
					m_IntEvent = value;
				}
				NotifyPropertyChanged("IntEvent");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("DoubleEvent", "", XmlObjectBase.XmlElementType.Element, typeof(DoubleEventType))]
		public DoubleEventType DoubleEvent
		{
			get { return m_DoubleEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DoubleEvent", m_DoubleEvent, value);
				// As with the other choices, this clears all siblings and records "DoubleEvent" as
				// the selection.
				ClearChoice((value == null) ? "" : "DoubleEvent");
				if (value == null)
				    m_DoubleEvent = null;
				else
				{
					SetElementName(value, "DoubleEvent");
					m_DoubleEvent = value;
				}
				NotifyPropertyChanged("DoubleEvent");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("EnumEvent", "", XmlObjectBase.XmlElementType.Element, typeof(EnumEventType))]
		public EnumEventType EnumEvent
		{
			get { return m_EnumEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EnumEvent", m_EnumEvent, value);
				// As with the other choices, this clears all siblings and records "EnumEvent" as
				// the selection.
				ClearChoice((value == null) ? "" : "EnumEvent");
				if (value == null)
				    m_EnumEvent = null;
				else
				{
					SetElementName(value, "EnumEvent");
					m_EnumEvent = value;
				}
				NotifyPropertyChanged("EnumEvent");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("StringEvent", "", XmlObjectBase.XmlElementType.Element, typeof(StringEventType))]
		public StringEventType StringEvent
		{
			get { return m_StringEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "StringEvent", m_StringEvent, value);
				// As with the other choices, this clears all siblings and records "StringEvent" as
				// the selection.
				ClearChoice((value == null) ? "" : "StringEvent");
				if (value == null)
				    m_StringEvent = null;
				else
				{
					SetElementName(value, "StringEvent");
					m_StringEvent = value;
				}
				NotifyPropertyChanged("StringEvent");
			}
		}
		
		[ElementInfoChoiceClsOptAttribute("CompositeViewItem", "", XmlObjectBase.XmlElementType.Element, typeof(CompositeViewItemType))]
		public CompositeViewItemType CompositeViewItem
		{
			get { return m_CompositeViewItem; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "CompositeViewItem", m_CompositeViewItem, value);
				// A nested view item is one of the choices too, so setting it removes any event
				// child.
				ClearChoice((value == null) ? "" : "CompositeViewItem");
				if (value == null)
				    m_CompositeViewItem = null;
				else
				{
					SetElementName(value, "CompositeViewItem");
					m_CompositeViewItem = value;
				}
				NotifyPropertyChanged("CompositeViewItem");
			}
		}
		
		/// <summary>
		/// Returns the C# property name of the selected child, so an Event child reports "event_"
		/// rather than its XML name "Event".
		/// </summary>
		public string ChoiceSelectedElement
		{
			get { return _validElement; }
		}
		
		public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
		/// <summary>
		/// Returns the object itself, so callers that hold it only through an interface can reach
		/// its XmlObjectBase.
		/// </summary>
		public override XmlObjectBase GetBase() { return this; }
	}
}
