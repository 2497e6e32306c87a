/*
 * Holds one boolean-valued scenario event as an object that maps to and from XML. It carries an
 * Id, a set of optional attributes, optional child elements, and two boolean settings that start
 * out present as false. Each optional primitive value is paired with an IsValid flag: reading an
 * unset value throws LtInvalidStateException, writing one sets its flag, and changing the flag
 * resets the value to its default. Each property setter other than the IsValid flags first reports
 * the old and new value to the shared undo manager, then stores the value and raises a
 * property-changed notification.
 */
#pragma warning disable 1591

namespace Zalrevel.ScenarioFileLib
{
	using System;
	using System.Xml.XPath;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using LiquidTechnologies.Runtime;
	using Zalrevel.ScenarioFile;

	/// <summary>
	/// The class-level metadata ties this type to the BoolEventType element of the scenario
	/// namespace, and it implements IValueEventType so it can stand wherever that interface is
	/// expected.
	/// </summary>
	[XmlObjectInfo(XmlElementGroupType.Element,XmlElementType.Unknown,"BoolEventType","http://www.zalrevel.com/Scenario",true,true,false)]
	public class BoolEventType :  XmlCommonBase , IValueEventType
	{
		/// <summary>
		/// Id has no validity flag, unlike the optional values below, so its getter never throws;
		/// Init sets it to an empty string.
		/// </summary>
		protected  string  m_Id;
		/// <summary>
		/// Each m_IsValidX flag records whether its paired value is present. While the flag is
		/// false, the public getter throws and the paired field holds its default: an empty string,
		/// 0 or false.
		/// </summary>
		protected  bool  m_IsValidAlias;
		protected  string  m_Alias;
		protected  bool  m_IsValidLang;
		protected  string  m_Lang;
		protected  bool  m_IsValidDescription;
		protected  string  m_Description;
		protected  bool  m_IsValidKey;
		/// <summary>
		/// Stored as UInt32, so Key, MediaHeight and MediaWidth range from 0 to 4294967295.
		/// </summary>
		protected  UInt32  m_Key;
		protected  bool  m_IsValidMediaFileName;
		protected  string  m_MediaFileName;
		protected  bool  m_IsValidMediaHeight;
		protected  UInt32  m_MediaHeight;
		protected  bool  m_IsValidMediaWidth;
		protected  UInt32  m_MediaWidth;
		/// <summary>
		/// Child element objects are null when the element is absent; they have no separate flag.
		/// </summary>
		protected  KeywordsType  m_Keywords;
		protected  RolesType  m_Roles;
		protected  InstructorPropertiesType  m_InstructorProperties;
		protected  TranslatableStringType  m_LogMessage;
		protected  bool  m_IsValidFilterTag;
		protected  string  m_FilterTag;
		/// <summary>
		/// Unlike the other flags, this one and m_IsValidShowAsSimple start true in Init, so both
		/// settings read as false on a fresh object instead of throwing.
		/// </summary>
		protected  bool  m_IsValidAllowReportWithoutValue;
		protected  bool  m_AllowReportWithoutValue;
		protected  bool  m_IsValidShowAsSimple;
		protected  bool  m_ShowAsSimple;
		protected  bool  m_IsValidUnit;
		protected  string  m_Unit;
		protected  UnsetEventType  m_UnsetEvent;
		protected  bool  m_IsValidPreselectedValue;
		protected  bool  m_PreselectedValue;
		protected  bool  m_IsValidAutoSetTo;
		protected  bool  m_AutoSetTo;
		protected  TranslatableStringType  m_Explanation;

		/// <summary>
		/// Uses the type name as the element name, for an object that stands as its own element.
		/// </summary>
		public BoolEventType()
		 : base()
		{
			_elementName = "BoolEventType";
			this.Init();
		}

		/// <summary>
		/// Takes the element name under which this object is written, for when it sits inside a
		/// parent under a different tag.
		/// </summary>
		public BoolEventType(string elementName)
		 : base()
		{
			_elementName = elementName;
			this.Init();
		}

		/// <summary>
		/// Resets every field to its empty state. Both constructors call it, and Clone relies on it
		/// having run before it copies fields over.
		/// </summary>
		protected override void Init()
		{
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator=0;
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
			m_LogMessage = null;
			m_FilterTag = "";
			m_IsValidFilterTag = false;
			// Parses the literal "false" with whitespace collapsed, matching the default declared
			// in this attribute's metadata. The flag is then set true, so the default counts as
			// present.
			m_AllowReportWithoutValue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidAllowReportWithoutValue = true;
			m_ShowAsSimple = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
			m_IsValidShowAsSimple = true;
			m_Unit = "";
			m_IsValidUnit = false;
			m_UnsetEvent = null;
			// PreselectedValue and AutoSetTo declare no default, so they start absent and their
			// getters throw until set.
			m_PreselectedValue = false;
			m_IsValidPreselectedValue = false;
			m_AutoSetTo = false;
			m_IsValidAutoSetTo = false;
			m_Explanation = null;
		}

		/// <summary>
		/// Builds a copy: a new object with the same element name is created, which runs Init, and
		/// then every field is overwritten. Strings and numbers are copied along with their flags,
		/// and child objects are copied by calling their own Clone.
		/// </summary>
		public override object Clone()
		{
			// Passing the element name keeps the copy under the same tag. For example, an object
			// built as "Foo" clones as "Foo".
			BoolEventType retObj = new  BoolEventType(this._elementName);
			retObj.m_Id = m_Id;
			retObj.m_Alias = m_Alias;
			retObj.m_IsValidAlias = m_IsValidAlias;
			retObj.m_Lang = m_Lang;
			retObj.m_IsValidLang = m_IsValidLang;
			retObj.m_Description = m_Description;
			retObj.m_IsValidDescription = m_IsValidDescription;
			retObj.m_Key = m_Key;
			retObj.m_IsValidKey = m_IsValidKey;
			retObj.m_MediaFileName = m_MediaFileName;
			retObj.m_IsValidMediaFileName = m_IsValidMediaFileName;
			retObj.m_MediaHeight = m_MediaHeight;
			retObj.m_IsValidMediaHeight = m_IsValidMediaHeight;
			retObj.m_MediaWidth = m_MediaWidth;
			retObj.m_IsValidMediaWidth = m_IsValidMediaWidth;
			// Setting null first and cloning only when present keeps an absent child absent in the
			// copy.
			retObj.m_Keywords = null;
			if (m_Keywords!=null) retObj.m_Keywords = (KeywordsType) m_Keywords.Clone();
			retObj.m_Roles = null;
			if (m_Roles!=null) retObj.m_Roles = (RolesType) m_Roles.Clone();
			retObj.m_InstructorProperties = null;
			if (m_InstructorProperties!=null) retObj.m_InstructorProperties = (InstructorPropertiesType) m_InstructorProperties.Clone();
			retObj.m_LogMessage = null;
			if (m_LogMessage!=null) retObj.m_LogMessage = (TranslatableStringType) m_LogMessage.Clone();
			retObj.m_FilterTag = m_FilterTag;
			retObj.m_IsValidFilterTag = m_IsValidFilterTag;
			retObj.m_AllowReportWithoutValue = m_AllowReportWithoutValue;
			retObj.m_IsValidAllowReportWithoutValue = m_IsValidAllowReportWithoutValue;
			retObj.m_ShowAsSimple = m_ShowAsSimple;
			retObj.m_IsValidShowAsSimple = m_IsValidShowAsSimple;
			retObj.m_Unit = m_Unit;
			retObj.m_IsValidUnit = m_IsValidUnit;
			retObj.m_UnsetEvent = null;
			if (m_UnsetEvent!=null) retObj.m_UnsetEvent = (UnsetEventType) m_UnsetEvent.Clone();
			retObj.m_PreselectedValue = m_PreselectedValue;
			retObj.m_IsValidPreselectedValue = m_IsValidPreselectedValue;
			retObj.m_AutoSetTo = m_AutoSetTo;
			retObj.m_IsValidAutoSetTo = m_IsValidAutoSetTo;
			retObj.m_Explanation = null;
			if (m_Explanation!=null) retObj.m_Explanation = (TranslatableStringType) m_Explanation.Clone();
			return (System.Object) retObj;
		}

		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

		/// <summary>
		/// Id is mapped as an XML attribute with whitespace preserved; unlike the optional
		/// attributes, its metadata names no validity property.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Id","http://www.zalrevel.com/Scenario",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string Id
		{
			get { return m_Id; }
			set
			{
				// The undo manager is told of the change before the field is written. It receives
				// the old value and the incoming value as passed, before whitespace handling.
				UndoManagerAccess.UndoManager.OnChanged(this,"Id",m_Id,value);
				// Applies the preserve whitespace rule named in the attribute metadata above.
				value = WhitespaceUtils.Preserve(value);
					m_Id = value;
				NotifyPropertyChanged("Id");
			}
		}

		/// <summary>
		/// The extra metadata argument links this attribute to its presence flag IsValidAlias.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Alias","","IsValidAlias",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string Alias
		{
			get 
			{
				// Reading an absent value is an error rather than returning the empty default, so
				// callers check IsValidAlias first.
				if (!m_IsValidAlias) throw new LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
				return m_Alias;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"Alias",m_Alias,value);
				value = WhitespaceUtils.Preserve(value);
				// Assigning any value, an empty string included, marks the attribute present.
				m_IsValidAlias = true;
				m_Alias = value;
				NotifyPropertyChanged("Alias");
			}
		}

		/// <summary>
		/// A real change of the flag resets Alias to an empty string in both directions, so setting
		/// it true yields a present but empty value. Setting it to its current value changes
		/// nothing. The toggle is not reported to the undo manager and raises no change
		/// notification.
		/// </summary>
		public bool IsValidAlias
		{
			get { return m_IsValidAlias; }
			set
			{
				if (value != m_IsValidAlias)
				{
					m_Alias = "";
					m_IsValidAlias = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("Lang","","IsValidLang",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string Lang
		{
			get 
			{
				if (!m_IsValidLang) throw new LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
				return m_Lang;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"Lang",m_Lang,value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidLang = true;
				m_Lang = value;
				NotifyPropertyChanged("Lang");
			}
		}

		/// <summary>
		/// Same pattern as IsValidAlias: a real change clears Lang to empty.
		/// </summary>
		public bool IsValidLang
		{
			get { return m_IsValidLang; }
			set
			{
				if (value != m_IsValidLang)
				{
					m_Lang = "";
					m_IsValidLang = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("Description","","IsValidDescription",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string Description
		{
			get 
			{
				if (!m_IsValidDescription) throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
				return m_Description;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"Description",m_Description,value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidDescription = true;
				m_Description = value;
				NotifyPropertyChanged("Description");
			}
		}

		/// <summary>
		/// Same pattern: a real change clears Description to empty without an undo record.
		/// </summary>
		public bool IsValidDescription
		{
			get { return m_IsValidDescription; }
			set
			{
				if (value != m_IsValidDescription)
				{
					m_Description = "";
					m_IsValidDescription = value;
				}
			}
		}

		/// <summary>
		/// Key is converted as an unsigned integer with whitespace collapsed rather than preserved.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Key","","IsValidKey",Conversions.ConversionType.UINT_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public UInt32 Key
		{
			get 
			{
				if (!m_IsValidKey) throw new LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
				return m_Key;
			}
			set
			{
				// Numeric setters skip the whitespace step that string setters apply; the value is
				// stored as given.
				UndoManagerAccess.UndoManager.OnChanged(this,"Key",m_Key,value);
				m_IsValidKey = true;
				m_Key = value;
				NotifyPropertyChanged("Key");
			}
		}

		/// <summary>
		/// A real toggle resets Key to 0, so a Key enabled this way reads 0.
		/// </summary>
		public bool IsValidKey
		{
			get { return m_IsValidKey; }
			set
			{
				if (value != m_IsValidKey)
				{
					m_Key = 0;
					m_IsValidKey = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("MediaFileName","","IsValidMediaFileName",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string MediaFileName
		{
			get 
			{
				// Like the other optional getters, this throws while the flag is false rather than
				// returning the empty string.
				if (!m_IsValidMediaFileName) throw new LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
				return m_MediaFileName;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"MediaFileName",m_MediaFileName,value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidMediaFileName = true;
				m_MediaFileName = value;
				NotifyPropertyChanged("MediaFileName");
			}
		}

		public bool IsValidMediaFileName
		{
			get { return m_IsValidMediaFileName; }
			set
			{
				if (value != m_IsValidMediaFileName)
				{
					m_MediaFileName = "";
					m_IsValidMediaFileName = value;
				}
			}
		}

		/// <summary>
		/// MediaHeight and MediaWidth are independent optional attributes; either may be present
		/// without the other.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("MediaHeight","","IsValidMediaHeight",Conversions.ConversionType.UINT_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public UInt32 MediaHeight
		{
			get 
			{
				if (!m_IsValidMediaHeight) throw new LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
				return m_MediaHeight;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"MediaHeight",m_MediaHeight,value);
				m_IsValidMediaHeight = true;
				m_MediaHeight = value;
				NotifyPropertyChanged("MediaHeight");
			}
		}

		public bool IsValidMediaHeight
		{
			get { return m_IsValidMediaHeight; }
			set
			{
				if (value != m_IsValidMediaHeight)
				{
					m_MediaHeight = 0;
					m_IsValidMediaHeight = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("MediaWidth","","IsValidMediaWidth",Conversions.ConversionType.UINT_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public UInt32 MediaWidth
		{
			get 
			{
				if (!m_IsValidMediaWidth) throw new LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
				return m_MediaWidth;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"MediaWidth",m_MediaWidth,value);
				m_IsValidMediaWidth = true;
				m_MediaWidth = value;
				NotifyPropertyChanged("MediaWidth");
			}
		}

		public bool IsValidMediaWidth
		{
			get { return m_IsValidMediaWidth; }
			set
			{
				if (value != m_IsValidMediaWidth)
				{
					m_MediaWidth = 0;
					m_IsValidMediaWidth = value;
				}
			}
		}

		/// <summary>
		/// Keywords is an optional child element object. Null means the element is absent, and
		/// there is no validity flag or throwing getter.
		/// </summary>
		[ElementInfoSeqClsOptAttribute("Keywords","",XmlElementType.Unknown,typeof(KeywordsType))]
		 public KeywordsType Keywords
		{
			get { return m_Keywords; }
			set
			{
				// Undo is recorded with the old and new references, also when null is assigned.
				UndoManagerAccess.UndoManager.OnChanged(this,"Keywords",m_Keywords,value);
				if (value != null)
				{
					// Renames the assigned object to Keywords, whatever name it was built with.
					// The object itself is stored rather than copied, so later edits through the
					// caller's reference show here.
					SetElementName(value,"Keywords");
					m_Keywords = value;
				}
				else m_Keywords = null;
				NotifyPropertyChanged("Keywords");
			}
		}

		[ElementInfoSeqClsOptAttribute("Roles","",XmlElementType.Unknown,typeof(RolesType))]
		 public RolesType Roles
		{
			get { return m_Roles; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"Roles",m_Roles,value);
				if (value != null)
				{
					SetElementName(value,"Roles");
					m_Roles = value;
				}
				else m_Roles = null;
				NotifyPropertyChanged("Roles");
			}
		}

		[ElementInfoSeqClsOptAttribute("InstructorProperties","",XmlElementType.Unknown,typeof(InstructorPropertiesType))]
		 public InstructorPropertiesType InstructorProperties
		{
			get { return m_InstructorProperties; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"InstructorProperties",m_InstructorProperties,value);
				if (value != null)
				{
					SetElementName(value,"InstructorProperties");
					m_InstructorProperties = value;
				}
				else m_InstructorProperties = null;
				NotifyPropertyChanged("InstructorProperties");
			}
		}

		/// <summary>
		/// LogMessage and Explanation share TranslatableStringType; only the element name given in
		/// their setters tells them apart.
		/// </summary>
		[ElementInfoSeqClsOptAttribute("LogMessage","",XmlElementType.Unknown,typeof(TranslatableStringType))]
		 public TranslatableStringType LogMessage
		{
			get { return m_LogMessage; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"LogMessage",m_LogMessage,value);
				if (value != null)
				{
					SetElementName(value,"LogMessage");
					m_LogMessage = value;
				}
				else m_LogMessage = null;
				NotifyPropertyChanged("LogMessage");
			}
		}

		[AttributeInfoPrimitiveAttribute("FilterTag","","IsValidFilterTag",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string FilterTag
		{
			get 
			{
				if (!m_IsValidFilterTag) throw new LtInvalidStateException("The Property FilterTag is not valid. Set FilterTagValid = true");
				return m_FilterTag;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"FilterTag",m_FilterTag,value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidFilterTag = true;
				m_FilterTag = value;
				NotifyPropertyChanged("FilterTag");
			}
		}

		public bool IsValidFilterTag
		{
			get { return m_IsValidFilterTag; }
			set
			{
				if (value != m_IsValidFilterTag)
				{
					m_FilterTag = "";
					m_IsValidFilterTag = value;
				}
			}
		}

		/// <summary>
		/// Its metadata declares "false" as the default, which is what Init stores.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("AllowReportWithoutValue","","IsValidAllowReportWithoutValue",Conversions.ConversionType.BOOL_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,"false")]
		 public bool AllowReportWithoutValue
		{
			get 
			{
				if (!m_IsValidAllowReportWithoutValue) throw new LtInvalidStateException("The Property AllowReportWithoutValue is not valid. Set AllowReportWithoutValueValid = true");
				return m_AllowReportWithoutValue;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"AllowReportWithoutValue",m_AllowReportWithoutValue,value);
				m_IsValidAllowReportWithoutValue = true;
				m_AllowReportWithoutValue = value;
				NotifyPropertyChanged("AllowReportWithoutValue");
			}
		}

		public bool IsValidAllowReportWithoutValue
		{
			get { return m_IsValidAllowReportWithoutValue; }
			set
			{
				if (value != m_IsValidAllowReportWithoutValue)
				{
					// A real toggle puts back the declared default false, the same value Init
					// stores.
					m_AllowReportWithoutValue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidAllowReportWithoutValue = value;
				}
			}
		}

		[AttributeInfoPrimitiveAttribute("ShowAsSimple","","IsValidShowAsSimple",Conversions.ConversionType.BOOL_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,"false")]
		 public bool ShowAsSimple
		{
			get 
			{
				if (!m_IsValidShowAsSimple) throw new LtInvalidStateException("The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true");
				return m_ShowAsSimple;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"ShowAsSimple",m_ShowAsSimple,value);
				m_IsValidShowAsSimple = true;
				m_ShowAsSimple = value;
				NotifyPropertyChanged("ShowAsSimple");
			}
		}

		public bool IsValidShowAsSimple
		{
			get { return m_IsValidShowAsSimple; }
			set
			{
				// Toggling the flag off makes the ShowAsSimple getter throw, even though a fresh
				// object reads false.
				if (value != m_IsValidShowAsSimple)
				{
					m_ShowAsSimple = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidShowAsSimple = value;
				}
			}
		}

		/// <summary>
		/// Unit is an optional string attribute with whitespace preserved, handled like Alias.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("Unit","","IsValidUnit",Conversions.ConversionType.STRING_TYPE,null,WhitespaceUtils.WhitespaceRule.PRESERVE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public string Unit
		{
			get 
			{
				if (!m_IsValidUnit) throw new LtInvalidStateException("The Property Unit is not valid. Set UnitValid = true");
				return m_Unit;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"Unit",m_Unit,value);
				value = WhitespaceUtils.Preserve(value);
				m_IsValidUnit = true;
				m_Unit = value;
				NotifyPropertyChanged("Unit");
			}
		}

		public bool IsValidUnit
		{
			get { return m_IsValidUnit; }
			set
			{
				if (value != m_IsValidUnit)
				{
					m_Unit = "";
					m_IsValidUnit = value;
				}
			}
		}

		/// <summary>
		/// Optional nested UnsetEventType child, copied in Clone through its own Clone.
		/// </summary>
		[ElementInfoSeqClsOptAttribute("UnsetEvent","",XmlElementType.Unknown,typeof(UnsetEventType))]
		 public UnsetEventType UnsetEvent
		{
			get { return m_UnsetEvent; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"UnsetEvent",m_UnsetEvent,value);
				if (value != null)
				{
					SetElementName(value,"UnsetEvent");
					m_UnsetEvent = value;
				}
				else m_UnsetEvent = null;
				NotifyPropertyChanged("UnsetEvent");
			}
		}

		/// <summary>
		/// No default is declared here, unlike AllowReportWithoutValue, which matches the absent
		/// state Init gives it.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("PreselectedValue","","IsValidPreselectedValue",Conversions.ConversionType.BOOL_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public bool PreselectedValue
		{
			get 
			{
				if (!m_IsValidPreselectedValue) throw new LtInvalidStateException("The Property PreselectedValue is not valid. Set PreselectedValueValid = true");
				return m_PreselectedValue;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"PreselectedValue",m_PreselectedValue,value);
				m_IsValidPreselectedValue = true;
				m_PreselectedValue = value;
				NotifyPropertyChanged("PreselectedValue");
			}
		}

		public bool IsValidPreselectedValue
		{
			get { return m_IsValidPreselectedValue; }
			set
			{
				// A real toggle resets the value to false. For example, setting
				// IsValidPreselectedValue to true on a fresh object makes PreselectedValue read
				// false.
				if (value != m_IsValidPreselectedValue)
				{
					m_PreselectedValue = false;
					m_IsValidPreselectedValue = value;
				}
			}
		}

		/// <summary>
		/// Same optional boolean pattern as PreselectedValue, starting absent.
		/// </summary>
		[AttributeInfoPrimitiveAttribute("AutoSetTo","","IsValidAutoSetTo",Conversions.ConversionType.BOOL_TYPE,null,WhitespaceUtils.WhitespaceRule.COLLAPSE,"",-1,-1,"","","","",-1,-1,-1,null)]
		 public bool AutoSetTo
		{
			get 
			{
				if (!m_IsValidAutoSetTo) throw new LtInvalidStateException("The Property AutoSetTo is not valid. Set AutoSetToValid = true");
				return m_AutoSetTo;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"AutoSetTo",m_AutoSetTo,value);
				m_IsValidAutoSetTo = true;
				m_AutoSetTo = value;
				NotifyPropertyChanged("AutoSetTo");
			}
		}

		public bool IsValidAutoSetTo
		{
			get { return m_IsValidAutoSetTo; }
			set
			{
				if (value != m_IsValidAutoSetTo)
				{
					m_AutoSetTo = false;
					m_IsValidAutoSetTo = value;
				}
			}
		}

		[ElementInfoSeqClsOptAttribute("Explanation","",XmlElementType.Unknown,typeof(TranslatableStringType))]
		 public TranslatableStringType Explanation
		{
			get { return m_Explanation; }
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this,"Explanation",m_Explanation,value);
				if (value != null)
				{
					SetElementName(value,"Explanation");
					m_Explanation = value;
				}
				else m_Explanation = null;
				NotifyPropertyChanged("Explanation");
			}
		}

		/// <summary>
		/// Namespace and TargetNamespace both return the scenario namespace named in the class
		/// metadata.
		/// </summary>
		public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
		/// <summary>
		/// Returns this object itself.
		/// </summary>
		public override XmlObjectBase GetBase() { return this; }

	} //End of class

} //End of namespace
#pragma warning restore 1591
