using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// ViewItemsType holds an optional Key and ColorIndex, an optional DisplayName and a list of
	/// AnyViewItemType items. Each optional attribute pairs a value with an IsValid flag, and
	/// reading the value while the flag is false throws.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Single, XmlObjectBase.XmlElementType.Sequence, "ViewItemsType", "http://www.zalrevel.com/Scenario", true, false, false)]
 public class ViewItemsType: XmlCommonBase
 {
		protected bool m_IsValidKey;
		protected uint m_Key;
		protected bool m_IsValidColorIndex;
		protected uint m_ColorIndex;
		protected TranslatableStringType m_DisplayName;
		protected XmlObjectCollection< AnyViewItemType > m_ViewItemCol;


		public ViewItemsType() 
		{ 
				_elementName = "ViewItemsType"; 
				Init(); 
		}
		public ViewItemsType(string elementName) 
		{ 
				_elementName = elementName; 
				Init(); 
		}

	protected override void Init()
	{
		//
		// Initialize all the members of this class.
		//
		Registration.iRegistrationIndicator = 0;
		m_Key = 0;
		m_IsValidKey = false;
		m_ColorIndex = 0;
		m_IsValidColorIndex = false;
		m_DisplayName = null;
		// The ViewItem collection allows zero or more entries, with -1 taken as no upper limit, so
		// an empty group is allowed.
		m_ViewItemCol = new XmlObjectCollection< AnyViewItemType >("ViewItem", "", 0, -1, false);
	}

		/// <summary>
		/// Clone this object model to create a new, identical one.
		/// </summary>
		/// <returns>This method returns the new, identical, object model.</returns>
		public override object Clone() 
		{
			//
			// Initialize a new instance.
			//
			ViewItemsType newObject = new ViewItemsType(_elementName); 

			//
			// Clone all the elements of this object model.
			//
			newObject.m_Key = m_Key;
			newObject.m_IsValidKey = m_IsValidKey;
			newObject.m_ColorIndex = m_ColorIndex;
			newObject.m_IsValidColorIndex = m_IsValidColorIndex;
			// The clone gets its own copy of DisplayName and of each view item, so edits to the
			// copy never reach this instance.
			newObject.m_DisplayName = null;
			if(m_DisplayName != null)
				newObject.m_DisplayName = (TranslatableStringType)m_DisplayName.Clone();
			foreach(AnyViewItemType t in m_ViewItemCol)
				newObject.m_ViewItemCol.Add((AnyViewItemType)t.Clone());


			//
			// Return the new, identical, object model.
			//
			return newObject;
		}

		protected override string TargetNamespace
		{
			//
			// Returns the target namespace for this object model.
			//
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		/// <summary>
		/// Set or get the value stored in the 'Key' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "Key", "", "IsValidKey", Conversions.ConversionType.T_UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  uint Key
		{
			get
			{
				if(m_IsValidKey == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
				return m_Key;
			}
			set
			{
				// The undo record is taken before the field changes, so the undo manager sees the
				// old value and the new value.
				UndoManagerAccess.UndoManager.OnChanged(this, "Key", m_Key, value);
				// Setting a value marks it valid, even when the value is 0.
				m_IsValidKey = true;
				m_Key = value;
				NotifyPropertyChanged("Key");
			}
		}

	/// <summary>
	/// Optional Key Property. Used to indicate whether the Key property is valid.
	/// </summary>
	public bool IsValidKey
	{
		get
		{
			return m_IsValidKey; 
		}
		set
		{
			// The value is reset only when the flag actually changes. Turning the flag off clears
			// Key to 0, so turning it back on later reads 0 and not the old key.
			if(value != m_IsValidKey)
			{
				m_Key = 0;
				m_IsValidKey = value;
			}
		}
	}

		/// <summary>
		/// Set or get the value stored in the 'ColorIndex' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "ColorIndex", "", "IsValidColorIndex", Conversions.ConversionType.T_UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  uint ColorIndex
		{
			get
			{
				// Reading ColorIndex while it is unset throws instead of returning 0. Check
				// IsValidColorIndex first.
				if(m_IsValidColorIndex == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property ColorIndex is not valid. Set ColorIndexValid = true");
				return m_ColorIndex;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ColorIndex", m_ColorIndex, value);
				m_IsValidColorIndex = true;
				m_ColorIndex = value;
				NotifyPropertyChanged("ColorIndex");
			}
		}

	/// <summary>
	/// Optional ColorIndex Property. Used to indicate whether the ColorIndex property is valid.
	/// </summary>
	public bool IsValidColorIndex
	{
		get
		{
			return m_IsValidColorIndex; 
		}
		set
		{
			// As with IsValidKey, any change of the flag resets ColorIndex to 0. Setting the flag
			// to its current value keeps the stored index.
			if(value != m_IsValidColorIndex)
			{
				m_ColorIndex = 0;
				m_IsValidColorIndex = value;
			}
		}
	}

		/// <summary>
		/// Set or get the DisplayName child element.
		/// </summary>
		[ElementInfoSeqClsOpt( "DisplayName", "", XmlObjectBase.XmlElementType.Sequence, typeof(TranslatableStringType) )]
		public  TranslatableStringType DisplayName
		{
			get
			{
				return m_DisplayName;
			}
			set
			{
				// Null is recorded for undo like any other value and removes the DisplayName
				// element. A non-null value is renamed to "DisplayName" before it is stored, so it
				// is written under that tag whatever name it had before.
				UndoManagerAccess.UndoManager.OnChanged(this, "DisplayName", m_DisplayName, value);
				if(value == null)
					m_DisplayName = null;
				else
				{
					SetElementName(value, "DisplayName");
					m_DisplayName = value;
				}
				NotifyPropertyChanged("DisplayName");
			}
		}
		/// <summary>
		/// Gets the ViewItem collection.
		/// </summary>
		[ElementInfoSeqClsCol( "ViewItem", "", XmlObjectBase.XmlElementType.Sequence )]
		public XmlObjectCollection< AnyViewItemType > ViewItemCol
		{
			// The collection has no setter. Callers change its contents in place.
			get
			{
				return m_ViewItemCol;
			}
		}
		public override string Namespace
		{
			//
			// Gets the target namespace of this XML data.
			//
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}
		public override XmlObjectBase GetBase()
		{
			//
			// This method returns this object.
			//
			return this;
		}


 }
}
