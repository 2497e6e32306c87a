#pragma warning disable 1591

namespace Zalrevel.ScenarioFileLib {
	using System;
	
	
	/// <summary>
	/// The attribute maps this class to the schema type IntEventType in the scenario namespace.
	/// Through its interfaces, code written against the event, value-event and view-item contracts
	/// can handle it like other event types.
	/// </summary>
	[global::LiquidTechnologies.Runtime.XmlObjectInfo(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.eType_ET_NORMAL, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, "IntEventType", "http://www.zalrevel.com/Scenario", true, true, false)]
	[global::System.Diagnostics.DebuggerStepThrough()]
	[global::System.ComponentModel.DesignerCategory("code")]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public class IntEventType : Zalrevel.ScenarioFile.XmlCommonBase, IValueEventType, global::System.ICloneable, IEventType, IViewItemType {
		
		/// <summary>
		/// Id has no validity flag: Init sets it to the empty string and its getter never throws,
		/// unlike the optional string attributes that follow.
		/// </summary>
		protected string m_Id;
		
		/// <summary>
		/// Each m_IsValid field says whether its paired value field holds a real attribute value.
		/// The paired getter throws while the flag is false, and any assignment through the paired
		/// setter turns the flag on.
		/// </summary>
		protected bool m_IsValidAlias;
		
		protected string m_Alias;
		
		protected bool m_IsValidLang;
		
		protected string m_Lang;
		
		protected bool m_IsValidDescription;
		
		protected string m_Description;
		
		protected bool m_IsValidKey;
		
		/// <summary>
		/// Key is unsigned, so it cannot hold a negative number. Init and a flag change both leave
		/// it at 0.
		/// </summary>
		protected uint m_Key;
		
		protected bool m_IsValidMediaFileName;
		
		protected string m_MediaFileName;
		
		protected bool m_IsValidMediaHeight;
		
		/// <summary>
		/// Init writes uint.MinValue, which is 0, the same value IsValidMediaHeight writes when its
		/// flag changes.
		/// </summary>
		protected uint m_MediaHeight;
		
		protected bool m_IsValidMediaWidth;
		
		protected uint m_MediaWidth;
		
		/// <summary>
		/// Optional child elements have no validity flag; a null reference itself marks the element
		/// as absent, and the getters return that null without throwing.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected KeywordsType m_Keywords;
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected RolesType m_Roles;
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected InstructorPropertiesType m_InstructorProperties;
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected TranslatableStringType m_LogMessage;
		
		protected bool m_IsValidFilterTag;
		
		protected string m_FilterTag;
		
		/// <summary>
		/// Unlike most optional attributes, this flag starts true because the attribute declares a
		/// default of false. A new object therefore returns false from AllowReportWithoutValue
		/// instead of throwing.
		/// </summary>
		protected bool m_IsValidAllowReportWithoutValue;
		
		protected bool m_AllowReportWithoutValue;
		
		/// <summary>
		/// Starts true for the same reason as AllowReportWithoutValue: the attribute declares the
		/// default false.
		/// </summary>
		protected bool m_IsValidShowAsSimple;
		
		protected bool m_ShowAsSimple;

		/// <summary>
		///	Some View Items (eg AttributeItems) do not have units, eg ECG, shocks. Some do have Units eg heart rate. Setting IsValidUnit to false removes the Unit when
		///	the CSML is saved.
		/// </summary>
		protected bool m_IsValidUnit;
		
		protected string m_Unit;
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected UnsetEventType m_UnsetEvent;
		
		/// <summary>
		/// PreselectedValue starts invalid, so its getter throws on a new object until a value is
		/// assigned or the flag is set.
		/// </summary>
		protected bool m_IsValidPreselectedValue;
		
		protected int m_PreselectedValue;
		
		/// <summary>
		/// MaxValue and MinValue carry no validity flag and both start at 0. This class stores them
		/// and PreselectedValue independently, with no cross-check between them.
		/// </summary>
		protected int m_MaxValue;
		
		protected int m_MinValue;
		
		/// <summary>
		/// Starts true together with a StepSize of 1, matching the attribute's declared default
		/// "1".
		/// </summary>
		protected bool m_IsValidStepSize;
		
		protected int m_StepSize;
		
		/// <summary>
		/// This attribute can be used to supply a translatable string which can be used to explain for example defibrillations/cardioversions.
		/// </summary>
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected TranslatableStringType m_Explanation;
		
		/// <summary>
		/// Uses the schema type name as the element name. Init runs in every constructor, so a new
		/// object holds schema defaults rather than plain CLR zero values and nulls.
		/// </summary>
		public IntEventType() : 
				base() {
			this._elementName = "IntEventType";
			Init();
		}
		
		/// <summary>
		/// Lets the object be written under a different element tag. Clone uses this overload so
		/// the copy keeps the source's element name.
		/// </summary>
		public IntEventType(string elementName) : 
				base() {
			this._elementName = elementName;
			Init();
		}
		
		/// <summary>
		/// Puts every field in its schema default state: strings empty, numbers 0, children null
		/// and optional flags false. The exceptions are AllowReportWithoutValue, ShowAsSimple and
		/// StepSize, whose attributes declare defaults, so they start valid. Fields are written
		/// directly, so calling Init again resets the object without undo records or change
		/// notifications.
		/// </summary>
		protected override void Init() {
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			this.m_Id = "";
			this.m_Alias = "";
			this.m_IsValidAlias = false;
			this.m_Lang = "";
			this.m_IsValidLang = false;
			this.m_Description = "";
			this.m_IsValidDescription = false;
			this.m_Key = 0;
			this.m_IsValidKey = false;
			this.m_MediaFileName = "";
			this.m_IsValidMediaFileName = false;
			this.m_MediaHeight = uint.MinValue;
			this.m_IsValidMediaHeight = false;
			this.m_MediaWidth = uint.MinValue;
			this.m_IsValidMediaWidth = false;
			this.m_Keywords = null;
			this.m_Roles = null;
			this.m_InstructorProperties = null;
			this.m_LogMessage = null;
			this.m_FilterTag = "";
			this.m_IsValidFilterTag = false;
			// The literal "false" is converted with the collapse whitespace rule, the same text
			// and rule the AllowReportWithoutValue attribute declares as its default, so the
			// stored default matches that declaration.
			this.m_AllowReportWithoutValue = global::LiquidTechnologies.Runtime.Conversions.booleanFromString("false", global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse);
			this.m_IsValidAllowReportWithoutValue = true;
			this.m_ShowAsSimple = global::LiquidTechnologies.Runtime.Conversions.booleanFromString("false", global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse);
			this.m_IsValidShowAsSimple = true;
			this.m_Unit = "";
			this.m_IsValidUnit = false;
			this.m_UnsetEvent = null;
			this.m_PreselectedValue = 0;
			this.m_IsValidPreselectedValue = false;
			this.m_MaxValue = 0;
			this.m_MinValue = 0;
			// StepSize defaults to 1, parsed from the string "1" with the collapse rule, matching
			// the attribute's declared default.
			this.m_StepSize = global::LiquidTechnologies.Runtime.Conversions.i4FromString("1", global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse);
			this.m_IsValidStepSize = true;
			this.m_Explanation = null;
		}
		
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override object Clone() {
			IntEventType clone = new IntEventType(this._elementName);
			clone.m_Id = this.m_Id;
			clone.m_Alias = this.m_Alias;
			clone.m_IsValidAlias = this.m_IsValidAlias;
			clone.m_Lang = this.m_Lang;
			clone.m_IsValidLang = this.m_IsValidLang;
			clone.m_Description = this.m_Description;
			clone.m_IsValidDescription = this.m_IsValidDescription;
			clone.m_Key = this.m_Key;
			clone.m_IsValidKey = this.m_IsValidKey;
			clone.m_MediaFileName = this.m_MediaFileName;
			clone.m_IsValidMediaFileName = this.m_IsValidMediaFileName;
			clone.m_MediaHeight = this.m_MediaHeight;
			clone.m_IsValidMediaHeight = this.m_IsValidMediaHeight;
			clone.m_MediaWidth = this.m_MediaWidth;
			clone.m_IsValidMediaWidth = this.m_IsValidMediaWidth;
			// Written as null first so the copy stays empty when the source has no Keywords. The
			// same null-then-clone pattern repeats for Roles, InstructorProperties, LogMessage,
			// UnsetEvent and Explanation.
			clone.m_Keywords = null;
			if ((this.m_Keywords != null)) {
				// The child's own Clone is cast back to its concrete type, which gives the copy an
				// independent KeywordsType with its own keyword collection.
				clone.m_Keywords = ((KeywordsType)(this.m_Keywords.Clone()));
			}
			clone.m_Roles = null;
			if ((this.m_Roles != null)) {
				clone.m_Roles = ((RolesType)(this.m_Roles.Clone()));
			}
			clone.m_InstructorProperties = null;
			if ((this.m_InstructorProperties != null)) {
				clone.m_InstructorProperties = ((InstructorPropertiesType)(this.m_InstructorProperties.Clone()));
			}
			clone.m_LogMessage = null;
			if ((this.m_LogMessage != null)) {
				clone.m_LogMessage = ((TranslatableStringType)(this.m_LogMessage.Clone()));
			}
			clone.m_FilterTag = this.m_FilterTag;
			clone.m_IsValidFilterTag = this.m_IsValidFilterTag;
			clone.m_AllowReportWithoutValue = this.m_AllowReportWithoutValue;
			clone.m_IsValidAllowReportWithoutValue = this.m_IsValidAllowReportWithoutValue;
			clone.m_ShowAsSimple = this.m_ShowAsSimple;
			clone.m_IsValidShowAsSimple = this.m_IsValidShowAsSimple;
			clone.m_Unit = this.m_Unit;
			clone.m_IsValidUnit = this.m_IsValidUnit;
			clone.m_UnsetEvent = null;
			if ((this.m_UnsetEvent != null)) {
				clone.m_UnsetEvent = ((UnsetEventType)(this.m_UnsetEvent.Clone()));
			}
			clone.m_PreselectedValue = this.m_PreselectedValue;
			clone.m_IsValidPreselectedValue = this.m_IsValidPreselectedValue;
			clone.m_MaxValue = this.m_MaxValue;
			clone.m_MinValue = this.m_MinValue;
			clone.m_StepSize = this.m_StepSize;
			clone.m_IsValidStepSize = this.m_IsValidStepSize;
			clone.m_Explanation = null;
			if ((this.m_Explanation != null)) {
				clone.m_Explanation = ((TranslatableStringType)(this.m_Explanation.Clone()));
			}
			return clone;
		}
		
		/// <summary>
		/// Returns the same namespace string as the public Namespace property and the XmlObjectInfo
		/// attribute on the class. A change to one needs the same change to the other two.
		/// </summary>
		protected override string TargetNamespace {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return "http://www.zalrevel.com/Scenario";
			}
		}
		
		/// <summary>
		/// This attribute declaration names no validity property, unlike Alias and the other
		/// optional attributes, which is why Id has no IsValid counterpart.
		/// </summary>
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Id", "http://www.zalrevel.com/Scenario", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string Id {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_Id;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// The undo manager receives the old field value and the incoming value before
				// whitespace handling. The field is changed afterwards and listeners are notified
				// last, so the undo record always holds the pre-change value.
				UndoManagerAccess.UndoManager.OnChanged(this, "Id", this.m_Id, value);
				// Applies the preserve whitespace rule, the same rule the Id attribute declares;
				// the result is what gets stored.
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				this.m_Id = value;
				base.NotifyPropertyChanged("Id");
			}
		}

		/// <summary>
		/// If the presence of an attribute item is important at a moment (eg you need to know if the user mentioned the patients nationality) you
		/// should use Alias. If you want to know the value of a item you should use Unambigious abbreviation = the Alias defined in this document.
		/// </summary>
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Alias", "", "IsValidAlias", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string Alias {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Reading an optional attribute that isn't set throws LtInvalidStateException
				// instead of returning the empty placeholder. Check IsValidAlias first wherever
				// the attribute may be absent.
				if ((this.m_IsValidAlias == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Alias is not valid. Set AliasValid = true");
				}
				return this.m_Alias;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "Alias", this.m_Alias, value);
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				// Any assigned value, even the empty string, marks Alias as present.
				this.m_IsValidAlias = true;
				this.m_Alias = value;
				base.NotifyPropertyChanged("Alias");
			}
		}
		
		/// <summary>
		/// If the presence of an attribute item is important at a moment (eg you need to know if the user mentioned the patients nationality) you
		/// should use Alias. If you want to know the value of a item you should use Unambigious abbreviation = the Alias defined in this document.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidAlias {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidAlias;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Acts only when the flag actually changes, and resets the stored alias to empty
				// whether the flag turns on or off. For example, after Alias = "x", setting
				// IsValidAlias = false leaves "" behind a throwing getter, and setting it back to
				// true makes Alias return "" rather than "x". Setting the flag to its current
				// value keeps the text. This setter records no undo entry and raises no
				// notification.
				if ((value != this.m_IsValidAlias)) {
					this.m_Alias = "";
					this.m_IsValidAlias = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Lang", "", "IsValidLang", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string Lang {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Same gate as Alias: the getter throws until Lang is assigned or IsValidLang is
				// set true.
				if ((this.m_IsValidLang == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Lang is not valid. Set LangValid = true");
				}
				return this.m_Lang;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "Lang", this.m_Lang, value);
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				this.m_IsValidLang = true;
				this.m_Lang = value;
				base.NotifyPropertyChanged("Lang");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidLang {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidLang;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same reset-on-change as IsValidAlias: turning the flag on yields an empty Lang,
				// not the last assigned one.
				if ((value != this.m_IsValidLang)) {
					this.m_Lang = "";
					this.m_IsValidLang = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Description", "", "IsValidDescription", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string Description {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Throws while IsValidDescription is false, which includes every new object, since
				// Init leaves the flag off.
				if ((this.m_IsValidDescription == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true");
				}
				return this.m_Description;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", this.m_Description, value);
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				this.m_IsValidDescription = true;
				this.m_Description = value;
				base.NotifyPropertyChanged("Description");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidDescription {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidDescription;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A flag change in either direction clears Description to the empty string,
				// without an undo record or notification.
				if ((value != this.m_IsValidDescription)) {
					this.m_Description = "";
					this.m_IsValidDescription = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Key", "", "IsValidKey", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlUnsignedInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public uint Key {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Key starts invalid, so this getter throws on a new object even though the field
				// holds 0.
				if ((this.m_IsValidKey == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
				}
				return this.m_Key;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// There is no whitespace step here; only the string setters in this class call
				// Preserve.
				UndoManagerAccess.UndoManager.OnChanged(this, "Key", this.m_Key, value);
				this.m_IsValidKey = true;
				this.m_Key = value;
				base.NotifyPropertyChanged("Key");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidKey {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidKey;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A flag change resets Key to 0. For example, with Key = 7, IsValidKey = false
				// gives m_Key 0 and a throwing getter, and IsValidKey = true afterwards makes Key
				// read 0.
				if ((value != this.m_IsValidKey)) {
					this.m_Key = 0;
					this.m_IsValidKey = value;
				}
			}
		}
		
		/// <summary>
		/// This attribute can be used to pass the name of a media (audio/image/video) file associated with this event/concept.
		/// </summary>
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("MediaFileName", "", "IsValidMediaFileName", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string MediaFileName {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Throws until a file name is assigned or the flag is turned on.
				if ((this.m_IsValidMediaFileName == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true");
				}
				return this.m_MediaFileName;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", this.m_MediaFileName, value);
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				this.m_IsValidMediaFileName = true;
				this.m_MediaFileName = value;
				base.NotifyPropertyChanged("MediaFileName");
			}
		}
		
		/// <summary>
		/// This attribute can be used to pass the name of a media (audio/image/video) file associated with this event/concept.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidMediaFileName {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidMediaFileName;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				if ((value != this.m_IsValidMediaFileName)) {
					// A flag change clears the file name, so re-enabling the flag gives "" rather
					// than the earlier name.
					this.m_MediaFileName = "";
					this.m_IsValidMediaFileName = value;
				}
			}
		}
		
		/// <summary>
		/// This attribute can be used to provide a recommended height for rendering a media (audio/image/video) file associated with this event/concept.
		/// </summary>
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("MediaHeight", "", "IsValidMediaHeight", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlUnsignedInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public uint MediaHeight {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				if ((this.m_IsValidMediaHeight == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true");
				}
				return this.m_MediaHeight;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Any uint is accepted, including 0. No rule here relates MediaHeight to
				// MediaWidth or to MediaFileName being set.
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaHeight", this.m_MediaHeight, value);
				this.m_IsValidMediaHeight = true;
				this.m_MediaHeight = value;
				base.NotifyPropertyChanged("MediaHeight");
			}
		}
		
		/// <summary>
		/// This attribute can be used to provide a recommended height for rendering a media (audio/image/video) file associated with this event/concept.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidMediaHeight {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidMediaHeight;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				if ((value != this.m_IsValidMediaHeight)) {
					// A flag change resets the height to 0, without an undo record or
					// notification.
					this.m_MediaHeight = 0;
					this.m_IsValidMediaHeight = value;
				}
			}
		}
		
		/// <summary>
		/// This attribute can be used to provide a recommended width for rendering a media (audio/image/video) file associated with this event/concept.
		/// </summary>
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("MediaWidth", "", "IsValidMediaWidth", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlUnsignedInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public uint MediaWidth {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				if ((this.m_IsValidMediaWidth == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true");
				}
				return this.m_MediaWidth;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same pattern as MediaHeight: undo record, flag on, store, notify.
				UndoManagerAccess.UndoManager.OnChanged(this, "MediaWidth", this.m_MediaWidth, value);
				this.m_IsValidMediaWidth = true;
				this.m_MediaWidth = value;
				base.NotifyPropertyChanged("MediaWidth");
			}
		}
		
		/// <summary>
		/// This attribute can be used to provide a recommended width for rendering a media (audio/image/video) file associated with this event/concept.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidMediaWidth {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidMediaWidth;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				if ((value != this.m_IsValidMediaWidth)) {
					// A flag change resets the width to 0.
					this.m_MediaWidth = 0;
					this.m_IsValidMediaWidth = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Keywords", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, typeof(KeywordsType))]
		[global::System.ComponentModel.RefreshProperties(global::System.ComponentModel.RefreshProperties.All)]
		[global::System.Diagnostics.DebuggerHidden()]
		public KeywordsType Keywords {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_Keywords;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Null removes the optional child. A non-null object is passed to SetElementName
				// with "Keywords" before it is stored. It is kept by reference, not cloned, so
				// later edits through the caller's reference show up here.
				UndoManagerAccess.UndoManager.OnChanged(this, "Keywords", this.m_Keywords, value);
				// The null branch skips SetElementName, so that call is never made with a null
				// argument.
				if ((value == null)) {
					this.m_Keywords = null;
				}
				else {
					this.SetElementName(value, "Keywords");
					this.m_Keywords = value;
				}
				base.NotifyPropertyChanged("Keywords");
			}
		}
		
		[global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Roles", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, typeof(RolesType))]
		[global::System.ComponentModel.RefreshProperties(global::System.ComponentModel.RefreshProperties.All)]
		[global::System.Diagnostics.DebuggerHidden()]
		public RolesType Roles {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_Roles;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same pattern as Keywords: undo record first, null clears, otherwise
				// SetElementName with "Roles" and a stored reference, then a notification in both
				// cases.
				UndoManagerAccess.UndoManager.OnChanged(this, "Roles", this.m_Roles, value);
				if ((value == null)) {
					this.m_Roles = null;
				}
				else {
					this.SetElementName(value, "Roles");
					this.m_Roles = value;
				}
				base.NotifyPropertyChanged("Roles");
			}
		}
		
		[global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("InstructorProperties", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, typeof(InstructorPropertiesType))]
		[global::System.ComponentModel.RefreshProperties(global::System.ComponentModel.RefreshProperties.All)]
		[global::System.Diagnostics.DebuggerHidden()]
		public InstructorPropertiesType InstructorProperties {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_InstructorProperties;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same pattern as Keywords, with the element name "InstructorProperties".
				UndoManagerAccess.UndoManager.OnChanged(this, "InstructorProperties", this.m_InstructorProperties, value);
				if ((value == null)) {
					this.m_InstructorProperties = null;
				}
				else {
					this.SetElementName(value, "InstructorProperties");
					this.m_InstructorProperties = value;
				}
				base.NotifyPropertyChanged("InstructorProperties");
			}
		}
		
		[global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("LogMessage", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, typeof(TranslatableStringType))]
		[global::System.ComponentModel.RefreshProperties(global::System.ComponentModel.RefreshProperties.All)]
		[global::System.Diagnostics.DebuggerHidden()]
		public TranslatableStringType LogMessage {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_LogMessage;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same pattern as Keywords, with the element name "LogMessage".
				UndoManagerAccess.UndoManager.OnChanged(this, "LogMessage", this.m_LogMessage, value);
				if ((value == null)) {
					this.m_LogMessage = null;
				}
				else {
					// LogMessage and Explanation share the type TranslatableStringType, and each
					// setter passes its own element name. Assigning one object to both properties
					// would call SetElementName on that same object twice, once with each name.
					this.SetElementName(value, "LogMessage");
					this.m_LogMessage = value;
				}
				base.NotifyPropertyChanged("LogMessage");
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("FilterTag", "", "IsValidFilterTag", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string FilterTag {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Throws while IsValidFilterTag is false, the state Init leaves it in.
				if ((this.m_IsValidFilterTag == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property FilterTag is not valid. Set FilterTagValid = true");
				}
				return this.m_FilterTag;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "FilterTag", this.m_FilterTag, value);
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				this.m_IsValidFilterTag = true;
				this.m_FilterTag = value;
				base.NotifyPropertyChanged("FilterTag");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidFilterTag {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidFilterTag;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A flag change clears FilterTag to the empty string.
				if ((value != this.m_IsValidFilterTag)) {
					this.m_FilterTag = "";
					this.m_IsValidFilterTag = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("AllowReportWithoutValue", "", "IsValidAllowReportWithoutValue", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlBoolean, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		[global::System.Diagnostics.DebuggerHidden()]
		public bool AllowReportWithoutValue {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// This getter throws only after IsValidAllowReportWithoutValue has been set false,
				// because Init starts the flag true.
				if ((this.m_IsValidAllowReportWithoutValue == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property AllowReportWithoutValue is not valid. Set AllowReportWithoutValueValid = true");
				}
				return this.m_AllowReportWithoutValue;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "AllowReportWithoutValue", this.m_AllowReportWithoutValue, value);
				// Assigning either true or false marks the attribute valid.
				this.m_IsValidAllowReportWithoutValue = true;
				this.m_AllowReportWithoutValue = value;
				base.NotifyPropertyChanged("AllowReportWithoutValue");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidAllowReportWithoutValue {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidAllowReportWithoutValue;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A change in either direction resets the value to the parsed default false. For
				// example, set AllowReportWithoutValue = true, then turn the flag off and back on:
				// the getter now returns false.
				if ((value != this.m_IsValidAllowReportWithoutValue)) {
					this.m_AllowReportWithoutValue = global::LiquidTechnologies.Runtime.Conversions.booleanFromString("false", global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse);
					this.m_IsValidAllowReportWithoutValue = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("ShowAsSimple", "", "IsValidShowAsSimple", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlBoolean, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		[global::System.Diagnostics.DebuggerHidden()]
		public bool ShowAsSimple {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// This getter throws only after IsValidShowAsSimple is turned off, since the flag
				// starts true.
				if ((this.m_IsValidShowAsSimple == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property ShowAsSimple is not valid. Set ShowAsSimpleValid = true");
				}
				return this.m_ShowAsSimple;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowAsSimple", this.m_ShowAsSimple, value);
				this.m_IsValidShowAsSimple = true;
				this.m_ShowAsSimple = value;
				base.NotifyPropertyChanged("ShowAsSimple");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidShowAsSimple {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidShowAsSimple;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// As with AllowReportWithoutValue, a flag change resets the stored value to false.
				if ((value != this.m_IsValidShowAsSimple)) {
					this.m_ShowAsSimple = global::LiquidTechnologies.Runtime.Conversions.booleanFromString("false", global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse);
					this.m_IsValidShowAsSimple = value;
				}
			}
		}
		
		/// <summary>
		///	Some View Items (eg AttributeItems) do not have units, eg ECG, shocks. Some do have Units eg heart rate. Setting IsValidUnit to false removes the Unit when
		///	the CSML is saved.
		/// </summary>
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("Unit", "", "IsValidUnit", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public string Unit {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Throws while IsValidUnit is false, the state Init leaves it in.
				if ((this.m_IsValidUnit == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property Unit is not valid. Set UnitValid = true");
				}
				return this.m_Unit;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Assigning any unit, including "", turns IsValidUnit on.
				UndoManagerAccess.UndoManager.OnChanged(this, "Unit", this.m_Unit, value);
				value = global::LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
				this.m_IsValidUnit = true;
				this.m_Unit = value;
				base.NotifyPropertyChanged("Unit");
			}
		}
		
		/// <summary>
		///	Some View Items (eg AttributeItems) do not have units, eg ECG, shocks. Some do have Units eg heart rate. Setting IsValidUnit to false removes the Unit when
		///	the CSML is saved.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidUnit {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidUnit;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A flag change clears Unit to "", so a unit removed by turning the flag off does
				// not come back when it is turned on again.
				if ((value != this.m_IsValidUnit)) {
					this.m_Unit = "";
					this.m_IsValidUnit = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("UnsetEvent", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, typeof(UnsetEventType))]
		[global::System.ComponentModel.RefreshProperties(global::System.ComponentModel.RefreshProperties.All)]
		[global::System.Diagnostics.DebuggerHidden()]
		public UnsetEventType UnsetEvent {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_UnsetEvent;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same pattern as Keywords, with the element name "UnsetEvent"; null removes the
				// child.
				UndoManagerAccess.UndoManager.OnChanged(this, "UnsetEvent", this.m_UnsetEvent, value);
				if ((value == null)) {
					this.m_UnsetEvent = null;
				}
				else {
					this.SetElementName(value, "UnsetEvent");
					this.m_UnsetEvent = value;
				}
				base.NotifyPropertyChanged("UnsetEvent");
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("PreselectedValue", "", "IsValidPreselectedValue", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public int PreselectedValue {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Throws until a value is assigned or IsValidPreselectedValue is set true, in
				// which case it reads 0.
				if ((this.m_IsValidPreselectedValue == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property PreselectedValue is not valid. Set PreselectedValueValid = true");
				}
				return this.m_PreselectedValue;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// The value is stored as given; MinValue, MaxValue and StepSize are not consulted.
				// For example, a preselected 15 is kept even with MinValue 0 and MaxValue 10.
				UndoManagerAccess.UndoManager.OnChanged(this, "PreselectedValue", this.m_PreselectedValue, value);
				this.m_IsValidPreselectedValue = true;
				this.m_PreselectedValue = value;
				base.NotifyPropertyChanged("PreselectedValue");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidPreselectedValue {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidPreselectedValue;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A flag change resets the preselected value to 0.
				if ((value != this.m_IsValidPreselectedValue)) {
					this.m_PreselectedValue = 0;
					this.m_IsValidPreselectedValue = value;
				}
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("MaxValue", "", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public int MaxValue {
			// With no validity flag, this getter never throws, and a new object reports 0 until a
			// value is assigned.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_MaxValue;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Stored without comparison to MinValue or PreselectedValue.
				UndoManagerAccess.UndoManager.OnChanged(this, "MaxValue", this.m_MaxValue, value);
				this.m_MaxValue = value;
				base.NotifyPropertyChanged("MaxValue");
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("MinValue", "", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		[global::System.Diagnostics.DebuggerHidden()]
		public int MinValue {
			// Like MaxValue, this getter never throws and reads 0 on a new object.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_MinValue;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Stored without comparison to MaxValue.
				UndoManagerAccess.UndoManager.OnChanged(this, "MinValue", this.m_MinValue, value);
				this.m_MinValue = value;
				base.NotifyPropertyChanged("MinValue");
			}
		}
		
		[global::LiquidTechnologies.Runtime.AttributeInfoPrimitive("StepSize", "", "IsValidStepSize", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlInt, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, "1")]
		[global::System.Diagnostics.DebuggerHidden()]
		public int StepSize {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Throws only after IsValidStepSize has been turned off, because the flag starts
				// true with a value of 1.
				if ((this.m_IsValidStepSize == false)) {
					throw new global::LiquidTechnologies.Runtime.LtInvalidStateException("The Property StepSize is not valid. Set StepSizeValid = true");
				}
				return this.m_StepSize;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Any int is stored, including 0 or a negative number; nothing here checks it
				// against the value range.
				UndoManagerAccess.UndoManager.OnChanged(this, "StepSize", this.m_StepSize, value);
				this.m_IsValidStepSize = true;
				this.m_StepSize = value;
				base.NotifyPropertyChanged("StepSize");
			}
		}
		
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool IsValidStepSize {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_IsValidStepSize;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// A flag change resets StepSize to 1, its declared default, not to 0. For example,
				// StepSize = 5, then IsValidStepSize = false and back to true, leaves StepSize at
				// 1.
				if ((value != this.m_IsValidStepSize)) {
					this.m_StepSize = global::LiquidTechnologies.Runtime.Conversions.i4FromString("1", global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespaceCollapse);
					this.m_IsValidStepSize = value;
				}
			}
		}

		/// <summary>
		/// This attribute can be used to supply a translatable string which can be used to explain for example defibrillations/cardioversions.
		/// </summary>
		[global::LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Explanation", "", global::LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, typeof(TranslatableStringType))]
		[global::System.ComponentModel.RefreshProperties(global::System.ComponentModel.RefreshProperties.All)]
		[global::System.Diagnostics.DebuggerHidden()]
		public TranslatableStringType Explanation {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return this.m_Explanation;
			}
			[global::System.Diagnostics.DebuggerStepThrough()]
			set {
				// Same pattern as LogMessage, with the element name "Explanation".
				UndoManagerAccess.UndoManager.OnChanged(this, "Explanation", this.m_Explanation, value);
				if ((value == null)) {
					this.m_Explanation = null;
				}
				else {
					this.SetElementName(value, "Explanation");
					this.m_Explanation = value;
				}
				base.NotifyPropertyChanged("Explanation");
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerHidden()]
		public override string Namespace {
			// Returns the same string as TargetNamespace; keep the two in step.
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return "http://www.zalrevel.com/Scenario";
			}
		}

		/// <summary>
		/// Required by CommonBase
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.DebuggerHidden()]
		public override global::LiquidTechnologies.Runtime.XmlObjectBase GetBase() {
			// Returns the object itself, so base-class code reaching the runtime object through
			// GetBase works on this instance directly.
			return this;
		}
	}
	
	/// <summary>
	/// Child element type that holds a list of keyword strings. IntEventType reaches it through its
	/// Keywords property and deep-copies it in Clone.
	/// </summary>
	[global::LiquidTechnologies.Runtime.XmlObjectInfo(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.eType_ET_NORMAL, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eType_ET_CLASS, "KeywordsType", "http://www.zalrevel.com/Scenario", true, false, false)]
	[global::System.Diagnostics.DebuggerStepThrough()]
	[global::System.ComponentModel.DesignerCategory("code")]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
	public class KeywordsType : Zalrevel.ScenarioFile.XmlCommonBase {

		/// <summary>
		/// Created in Init and never replaced; KeywordCol has no setter, so callers change the
		/// keywords by editing this collection.
		/// </summary>
		protected Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string> m_KeywordCol;
		
		public KeywordsType() : 
				base() {
			// As in IntEventType, the default element name is the schema type name, and Init then
			// creates the empty collection.
			this._elementName = "KeywordsType";
			Init();
		}
		
		public KeywordsType(string elementName) : 
				base() {
			this._elementName = elementName;
			Init();
		}
		
		protected override void Init() {
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			// Items are strings under the element name "Keyword", with the preserve whitespace
			// rule. Because Init builds a fresh collection, every KeywordsType, a clone included,
			// owns its own list.
			this.m_KeywordCol = new Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string>("Keyword", "", global::LiquidTechnologies.Runtime.Conversions.ConversionType.eXmlString, 1, -1, null, global::LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eWhitespacePreserve, new global::LiquidTechnologies.Runtime.PrimitiveRestrictions("", -1, -1, "", "", "", "", -1, -1, -1));
		}
		
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
		public override object Clone() {
			KeywordsType clone = new KeywordsType(this._elementName);
			foreach (string val in this.m_KeywordCol) {
				clone.m_KeywordCol.Add(val);
			}
			return clone;
		}
		
		protected override string TargetNamespace {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				return "http://www.zalrevel.com/Scenario";
			}
		}
		
		[global::LiquidTechnologies.Runtime.ElementInfoSeqPrimCol("Keyword", "")]
		[global::System.Diagnostics.DebuggerNonUserCode()]
		[global::System.Diagnostics.DebuggerHidden()]
		public Zalrevel.ScenarioFile.XmlSimpleTypeCollection<string> KeywordCol {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Returns the live collection, not a copy, so changes made through it alter this
				// object directly.
				return this.m_KeywordCol;
			}
		}
		
		[global::System.ComponentModel.Browsable(false)]
		[global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.Diagnostics.DebuggerHidden()]
		public override string Namespace {
			[global::System.Diagnostics.DebuggerStepThrough()]
			get {
				// Returns the same string as TargetNamespace and the class's XmlObjectInfo
				// attribute.
				return "http://www.zalrevel.com/Scenario";
			}
		}

		/// <summary>
		/// Required by CommonBase
		/// </summary>
		[global::System.Diagnostics.DebuggerStepThrough()]
		[global::System.Diagnostics.DebuggerHidden()]
		public override global::LiquidTechnologies.Runtime.XmlObjectBase GetBase() {
			// Returns the object itself, as IntEventType.GetBase does.
			return this;
		}
	}
}

#pragma warning restore 1591
