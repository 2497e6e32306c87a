using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// ViewItemType is a single view item. It has a required Id, optional text attributes for
	/// Alias, Lang, Description and MediaFileName, and optional numeric attributes for Key and the
	/// media size. It also holds the Keywords, Roles and InstructorProperties child elements.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Single, XmlObjectBase.XmlElementType.Sequence, "ViewItemType", "http://www.zalrevel.com/Scenario", true, true, false)]
 public class ViewItemType: XmlCommonBase, IViewItemType
 {
		protected string m_Id;
		protected bool m_IsValidAlias;
		protected string m_Alias;
		protected bool m_IsValidLang;
		protected string m_Lang;
		protected bool m_IsValidDescription;
		protected string m_Description;
		protected bool m_IsValidKey;
		protected uint m_Key;
		protected bool m_IsValidMediaFileName;
		protected string m_MediaFileName;
		protected bool m_IsValidMediaHeight;
		protected uint m_MediaHeight;
		protected bool m_IsValidMediaWidth;
		protected uint m_MediaWidth;
		protected KeywordsType m_Keywords;
		protected RolesType m_Roles;
		protected InstructorPropertiesType m_InstructorProperties;


		public ViewItemType() 
		{ 
				_elementName = "ViewItemType"; 
				Init(); 
		}
		public ViewItemType(string elementName) 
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
		// Id has no IsValid flag, so it always has a value and starts as an empty string.
		m_Id = "";
		m_Alias = "";
		m_IsValidAlias = false;
		m_Lang = "";
		m_IsValidLang = false;
		m_Description = "";
		m_IsValidDescription = false;
		m_Key = 0;
		m_IsValidKey = false;
		m_MediaFileName = "";
		m_IsValidMediaFileName = false;
		m_MediaHeight = 0;
		m_IsValidMediaHeight = false;
		m_MediaWidth = 0;
		m_IsValidMediaWidth = false;
		m_Keywords = null;
		m_Roles = null;
		m_InstructorProperties = null;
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
			ViewItemType newObject = new ViewItemType(_elementName); 

			//
			// Clone all the elements of this object model.
			//
			newObject.m_Id = m_Id;
			newObject.m_Alias = m_Alias;
			newObject.m_IsValidAlias = m_IsValidAlias;
			newObject.m_Lang = m_Lang;
			newObject.m_IsValidLang = m_IsValidLang;
			newObject.m_Description = m_Description;
			newObject.m_IsValidDescription = m_IsValidDescription;
			newObject.m_Key = m_Key;
			newObject.m_IsValidKey = m_IsValidKey;
			newObject.m_MediaFileName = m_MediaFileName;
			newObject.m_IsValidMediaFileName = m_IsValidMediaFileName;
			newObject.m_MediaHeight = m_MediaHeight;
			newObject.m_IsValidMediaHeight = m_IsValidMediaHeight;
			newObject.m_MediaWidth = m_MediaWidth;
			newObject.m_IsValidMediaWidth = m_IsValidMediaWidth;
			newObject.m_Keywords = null;
			if(m_Keywords != null)
				newObject.m_Keywords = (KeywordsType)m_Keywords.Clone();
			newObject.m_Roles = null;
			if(m_Roles != null)
				newObject.m_Roles = (RolesType)m_Roles.Clone();
			newObject.m_InstructorProperties = null;
			if(m_InstructorProperties != null)
				newObject.m_InstructorProperties = (InstructorPropertiesType)m_InstructorProperties.Clone();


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
		/// Set or get the value stored in the 'Id' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "Id", "http://www.zalrevel.com/Scenario", Conversions.ConversionType.T_Id, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  string Id
		{
			get
			{
				return m_Id;
			}
			set
			{
				// Id is not guarded by a validity check, so its getter never throws.
				UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
				// The value is passed through the whitespace rule after the undo record is taken.
				// The undo manager therefore stores the raw value, while the field stores the
				// processed one.
				value = WhitespaceUtils.Preserve( value );
				m_Id = value;
				NotifyPropertyChanged("Id");
			}
		}
		/// <summary>
		/// Set or get the value stored in the 'Alias' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "Alias", "", "IsValidAlias", Conversions.ConversionType.T_Id, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  string Alias
		{
			get
			{
				// Reading Alias while it is unset throws. Check IsValidAlias first.
				if(m_IsValidAlias == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
				return m_Alias;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Alias", m_Alias, value);
				value = WhitespaceUtils.Preserve( value );
				m_IsValidAlias = true;
				m_Alias = value;
				NotifyPropertyChanged("Alias");
			}
		}

	/// <summary>
	/// Optional Alias Property. Used to indicate whether the Alias property is valid.
	/// </summary>
	public bool IsValidAlias
	{
		get
		{
			return m_IsValidAlias; 
		}
		set
		{
			// Turning the flag off clears Alias to an empty string, and so does turning it on.
			if(value != m_IsValidAlias)
			{
				m_Alias = "";
				m_IsValidAlias = value;
			}
		}
	}

		/// <summary>
		/// Set or get the value stored in the 'Lang' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "Lang", "", "IsValidLang", Conversions.ConversionType.T_Id, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  string Lang
		{
			get
			{
				if(m_IsValidLang == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
				return m_Lang;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Lang", m_Lang, value);
				// Same order as for Id: undo record, then whitespace handling, then the valid flag
				// and the value.
				value = WhitespaceUtils.Preserve( value );
				m_IsValidLang = true;
				m_Lang = value;
				NotifyPropertyChanged("Lang");
			}
		}

	/// <summary>
	/// Optional Lang Property. Used to indicate whether the Lang property is valid.
	/// </summary>
	public bool IsValidLang
	{
		get
		{
			return m_IsValidLang; 
		}
		set
		{
			// Any change of the flag clears Lang. Setting the flag to its current value leaves the
			// stored value untouched.
			if(value != m_IsValidLang)
			{
				m_Lang = "";
				m_IsValidLang = value;
			}
		}
	}

		/// <summary>
		/// Set or get the value stored in the 'Description' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "Description", "", "IsValidDescription", Conversions.ConversionType.T_Id, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  string Description
		{
			get
			{
				if(m_IsValidDescription == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
				return m_Description;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
				value = WhitespaceUtils.Preserve( value );
				m_IsValidDescription = true;
				m_Description = value;
				NotifyPropertyChanged("Description");
			}
		}

	/// <summary>
	/// Optional Description Property. Used to indicate whether the Description property is valid.
	/// </summary>
	public bool IsValidDescription
	{
		get
		{
			return m_IsValidDescription; 
		}
		set
		{
			// Changing the flag clears Description, so turning it off and on again loses the
			// earlier text.
			if(value != m_IsValidDescription)
			{
				m_Description = "";
				m_IsValidDescription = value;
			}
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
				UndoManagerAccess.UndoManager.OnChanged(this, "Key", m_Key, value);
				// Setting Key marks it valid. To remove the attribute, set IsValidKey to false.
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
			// Changing the flag resets Key to 0. This setter records no undo entry and raises no
			// change notification.
			if(value != m_IsValidKey)
			{
				m_Key = 0;
				m_IsValidKey = value;
			}
		}
	}

		/// <summary>
		/// Set or get the value stored in the 'MediaFileName' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "MediaFileName", "", "IsValidMediaFileName", Conversions.ConversionType.T_Id, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  string MediaFileName
		{
			get
			{
				if(m_IsValidMediaFileName == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
				return m_MediaFileName;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", m_MediaFileName, value);
				// The file name passes through the whitespace rule only. Nothing checks that the
				// file exists or that the path is well formed.
				value = WhitespaceUtils.Preserve( value );
				m_IsValidMediaFileName = true;
				m_MediaFileName = value;
				NotifyPropertyChanged("MediaFileName");
			}
		}

	/// <summary>
	/// Optional MediaFileName Property. Used to indicate whether the MediaFileName property is valid.
	/// </summary>
	public bool IsValidMediaFileName
	{
		get
		{
			return m_IsValidMediaFileName; 
		}
		set
		{
			// Changing the flag clears MediaFileName to an empty string.
			if(value != m_IsValidMediaFileName)
			{
				m_MediaFileName = "";
				m_IsValidMediaFileName = value;
			}
		}
	}

		/// <summary>
		/// Set or get the value stored in the 'MediaHeight' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "MediaHeight", "", "IsValidMediaHeight", Conversions.ConversionType.T_UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  uint MediaHeight
		{
			get
			{
				// Height and width have separate flags. A file can set one without the other, so
				// check each flag before reading.
				if(m_IsValidMediaHeight == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
				return m_MediaHeight;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", m_MediaHeight, value);
				m_IsValidMediaHeight = true;
				m_MediaHeight = value;
				NotifyPropertyChanged("MediaHeight");
			}
		}

	/// <summary>
	/// Optional MediaHeight Property. Used to indicate whether the MediaHeight property is valid.
	/// </summary>
	public bool IsValidMediaHeight
	{
		get
		{
			return m_IsValidMediaHeight; 
		}
		set
		{
			// Changing the flag resets MediaHeight to 0.
			if(value != m_IsValidMediaHeight)
			{
				m_MediaHeight = 0;
				m_IsValidMediaHeight = value;
			}
		}
	}

		/// <summary>
		/// Set or get the value stored in the 'MediaWidth' attribute within the XML data stream.
		/// </summary>
		[AttributeInfoPrimitive( "MediaWidth", "", "IsValidMediaWidth", Conversions.ConversionType.T_UnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public  uint MediaWidth
		{
			get
			{
				if(m_IsValidMediaWidth == false)
					throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
				return m_MediaWidth;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", m_MediaWidth, value);
				m_IsValidMediaWidth = true;
				m_MediaWidth = value;
				NotifyPropertyChanged("MediaWidth");
			}
		}

	/// <summary>
	/// Optional MediaWidth Property. Used to indicate whether the MediaWidth property is valid.
	/// </summary>
	public bool IsValidMediaWidth
	{
		get
		{
			return m_IsValidMediaWidth; 
		}
		set
		{
			// Changing the flag resets MediaWidth to 0.
			if(value != m_IsValidMediaWidth)
			{
				m_MediaWidth = 0;
				m_IsValidMediaWidth = value;
			}
		}
	}

		/// <summary>
		/// Set or get the Keywords child element.
		/// </summary>
		[ElementInfoSeqClsOpt( "Keywords", "", XmlObjectBase.XmlElementType.Sequence, typeof(KeywordsType) )]
		public  KeywordsType Keywords
		{
			get
			{
				return m_Keywords;
			}
			set
			{
				// Keywords, Roles and InstructorProperties share one pattern: record undo, rename
				// a non-null value to its element tag, store it, then raise the notification. Null
				// removes the element.
				UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", m_Keywords, value);
				if(value == null)
					m_Keywords = null;
				else
				{
					// The object is renamed so it is written under the "Keywords" tag, whatever
					// element name it had before.
					SetElementName(value, "Keywords");
					m_Keywords = value;
				}
				NotifyPropertyChanged("Keywords");
			}
		}
		/// <summary>
		/// Set or get the Roles child element.
		/// </summary>
		[ElementInfoSeqClsOpt( "Roles", "", XmlObjectBase.XmlElementType.Sequence, typeof(RolesType) )]
		public  RolesType Roles
		{
			get
			{
				return m_Roles;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Roles", m_Roles, value);
				if(value == null)
					m_Roles = null;
				else
				{
					// The object is renamed so it is written under the "Roles" tag.
					SetElementName(value, "Roles");
					m_Roles = value;
				}
				NotifyPropertyChanged("Roles");
			}
		}
		/// <summary>
		/// Set or get the InstructorProperties child element.
		/// </summary>
		[ElementInfoSeqClsOpt( "InstructorProperties", "", XmlObjectBase.XmlElementType.Sequence, typeof(InstructorPropertiesType) )]
		public  InstructorPropertiesType InstructorProperties
		{
			get
			{
				return m_InstructorProperties;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", m_InstructorProperties, value);
				if(value == null)
					m_InstructorProperties = null;
				else
				{
					// The object is renamed so it is written under the "InstructorProperties" tag.
					SetElementName(value, "InstructorProperties");
					m_InstructorProperties = value;
				}
				NotifyPropertyChanged("InstructorProperties");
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
