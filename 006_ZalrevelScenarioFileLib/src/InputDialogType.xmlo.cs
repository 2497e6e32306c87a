/*
 * Holds one input dialog entry of the scenario XML as a mutable object that the XML runtime base
 * class reads and writes through the metadata attributes on each property. Construction runs Init
 * to give every field its default. Clone builds a new instance under the same element name and
 * copies each field, cloning the child objects. Each property setter first reports the old and new
 * value to the shared undo manager, then stores the value and raises a change notification.
 * Optional attributes pair a value with an IsValid flag, and the getter checks that flag before it
 * returns anything.
 */
using System;
using System.Xml.Schema ;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile ;

namespace Zalrevel.ScenarioFileLib
{ 
	#region  InputDialogType 
	/// <summary>
	/// Describes the type to the XML runtime as an element with sequence content in the scenario
	/// namespace.
	/// </summary>
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InputDialogType", "http://www.zalrevel.com/Scenario",  true, false, false)]
	public class InputDialogType : XmlCommonBase
	{

		#region  Constructors 

        /// <summary>
        /// Without an argument the element is tagged with the type name. The other constructor lets
        /// a parent choose the tag, and Clone uses it so the copy keeps the same tag as the source.
        /// </summary>
        public InputDialogType() 
        {
        	_elementName = "InputDialogType";
			// Init fills every field, so the mandatory child elements exist as soon as the
			// constructor returns.
			Init();
		}

        public InputDialogType(string elementName) 
        {
			_elementName = elementName;
			Init();
		}
		#endregion
		
		#region  Properties 

		/// <summary>
		/// Each m_IsValidX flag records whether the matching optional attribute is present, and its
		/// value field only means something while that flag is true.
		/// </summary>
		protected string m_DialogName;
		protected bool m_UseTextInput;
		protected bool m_ShowOnInstructorClient;
		protected bool m_ShowOnPM;
		protected bool m_ContentIsHtml;
		protected bool m_AllowMultipleRegistrators;
		protected bool m_IsValidColorIndex;
		protected uint m_ColorIndex;
		protected bool m_IsValidMediaFileName;
		protected string m_MediaFileName;
		protected bool m_IsValidMediaHeight;
		protected uint m_MediaHeight;
		protected bool m_IsValidMediaWidth;
		protected uint m_MediaWidth;
		protected bool m_IsValidPauseWhileShown;
		protected bool m_PauseWhileShown;
        /// <summary>
        /// Title, Content and Buttons are child objects owned by this instance. ReporterRoleIds is
        /// the only one that may stay null.
        /// </summary>
        protected TranslatableStringType m_Title;
        protected TranslatableStringType m_Content;
        protected ButtonsType m_Buttons;
        protected ReporterRoleIdsType m_ReporterRoleIds;

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			m_DialogName = "";
			m_UseTextInput = false;
			m_ShowOnInstructorClient = false;
			m_ShowOnPM = false;
			m_ContentIsHtml = false;
			m_AllowMultipleRegistrators = false;
			// Optional attributes start out absent. Until a value is assigned or the flag is
			// switched on, reading ColorIndex, MediaFileName, MediaHeight, MediaWidth or
			// PauseWhileShown throws.
			m_ColorIndex = 0;
			m_IsValidColorIndex = false;
			m_MediaFileName = "";
			m_IsValidMediaFileName = false;
			m_MediaHeight = 0;
			m_IsValidMediaHeight = false;
			m_MediaWidth = 0;
			m_IsValidMediaWidth = false;
			m_PauseWhileShown = false;
			m_IsValidPauseWhileShown = false;
            // Each child is created under the same tag name that its property setter assigns
            // later, so a fresh object and an assigned one are written alike.
            m_Title = new TranslatableStringType("Title");
            m_Content = new TranslatableStringType("Content");
            m_Buttons = new ButtonsType("Buttons");
            // An absent ReporterRoleIds is represented by null rather than by an empty object.
            m_ReporterRoleIds = null;
		}

		/// <summary>
		/// Produces a deep copy. Value fields and strings are copied directly, and each child
		/// object is replaced by its own Clone, so editing the copy's Title or Buttons leaves this
		/// instance unchanged.
		/// </summary>
		public override Object Clone() 
		{
			// The constructor's Init has already built fresh Title, Content and Buttons objects,
			// which the lines below replace.
			InputDialogType result = new InputDialogType(_elementName);
			result.m_DialogName = m_DialogName;
			result.m_UseTextInput = m_UseTextInput;
			result.m_ShowOnInstructorClient = m_ShowOnInstructorClient;
			result.m_ShowOnPM = m_ShowOnPM;
			result.m_ContentIsHtml = m_ContentIsHtml;
			result.m_AllowMultipleRegistrators = m_AllowMultipleRegistrators;
			result.m_ColorIndex = m_ColorIndex;
			result.m_IsValidColorIndex = m_IsValidColorIndex;
			result.m_MediaFileName = m_MediaFileName;
			result.m_IsValidMediaFileName = m_IsValidMediaFileName;
			result.m_MediaHeight = m_MediaHeight;
			result.m_IsValidMediaHeight = m_IsValidMediaHeight;
			result.m_MediaWidth = m_MediaWidth;
			result.m_IsValidMediaWidth = m_IsValidMediaWidth;
			result.m_PauseWhileShown = m_PauseWhileShown;
			result.m_IsValidPauseWhileShown = m_IsValidPauseWhileShown;
            // The field is cleared first so that a null child in the source stays null in the copy
            // instead of keeping the empty object Init created.
            result.m_Title = null;
            if(m_Title != null) result.m_Title = (TranslatableStringType) m_Title.Clone();
            result.m_Content = null;
            if(m_Content != null) result.m_Content = (TranslatableStringType) m_Content.Clone();
            result.m_Buttons = null;
            if(m_Buttons != null) result.m_Buttons = (ButtonsType) m_Buttons.Clone();
            result.m_ReporterRoleIds = null;
            // The optional list is cloned only when present, so an absent ReporterRoleIds stays
            // absent in the copy.
            if(m_ReporterRoleIds != null) result.m_ReporterRoleIds = (ReporterRoleIdsType) m_ReporterRoleIds.Clone();
			return result;
		}

		#endregion

		#region  XmlObjectInterface Methods 

		protected override string TargetNamespace 
		{
			get
			{ 
			    return "http://www.zalrevel.com/Scenario";
			}
		}

		
	    /// <summary>
	    /// Tells the runtime to read this attribute as a string and keep its whitespace as written.
	    /// </summary>
	    [AttributeInfoPrimitiveAttribute("DialogName", "", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string DialogName
		{
			get
			{ 
			    return m_DialogName;
			}
			set
			{ 
            	// The undo manager is told before the field changes, and it receives the value
            	// exactly as given, before the whitespace step below.
            	UndoManagerAccess.UndoManager.OnChanged(this, "DialogName", m_DialogName, value);
				// Applies the preserve rule named in the metadata, so the stored text matches what
				// will be written.
				value = WhitespaceUtils.Preserve(value);
				m_DialogName = value;
				// The notification is raised after the store, so listeners that read DialogName
				// see the new value.
				NotifyPropertyChanged("DialogName");
			}
		}

		
	    /// <summary>
	    /// Boolean attributes use the collapse whitespace rule, so spaces around the XML text do
	    /// not affect the parsed value.
	    /// </summary>
	    [AttributeInfoPrimitiveAttribute("UseTextInput", "", Conversions.ConversionType.Bool, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public bool UseTextInput
		{
			get
			{ 
			    return m_UseTextInput;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "UseTextInput", m_UseTextInput, value);
				m_UseTextInput = value;
				NotifyPropertyChanged("UseTextInput");
			}
		}

		
	    [AttributeInfoPrimitiveAttribute("ShowOnInstructorClient", "", Conversions.ConversionType.Bool, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public bool ShowOnInstructorClient
		{
			get
			{ 
			    return m_ShowOnInstructorClient;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "ShowOnInstructorClient", m_ShowOnInstructorClient, value);
				m_ShowOnInstructorClient = value;
				NotifyPropertyChanged("ShowOnInstructorClient");
			}
		}

		
	    [AttributeInfoPrimitiveAttribute("ShowOnPM", "", Conversions.ConversionType.Bool, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public bool ShowOnPM
		{
			get
			{ 
			    return m_ShowOnPM;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "ShowOnPM", m_ShowOnPM, value);
				m_ShowOnPM = value;
				NotifyPropertyChanged("ShowOnPM");
			}
		}

		
	    [AttributeInfoPrimitiveAttribute("ContentIsHtml", "", Conversions.ConversionType.Bool, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public bool ContentIsHtml
		{
			get
			{ 
			    return m_ContentIsHtml;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "ContentIsHtml", m_ContentIsHtml, value);
				m_ContentIsHtml = value;
				NotifyPropertyChanged("ContentIsHtml");
			}
		}

		
	    [AttributeInfoPrimitiveAttribute("AllowMultipleRegistrators", "", Conversions.ConversionType.Bool, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public bool AllowMultipleRegistrators
		{
			get
			{ 
			    return m_AllowMultipleRegistrators;
			}
			set
			{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "AllowMultipleRegistrators", m_AllowMultipleRegistrators, value);
				m_AllowMultipleRegistrators = value;
				NotifyPropertyChanged("AllowMultipleRegistrators");
			}
		}

		
	    /// <summary>
	    /// Unlike the plain attributes above, this metadata names IsValidColorIndex as the flag
	    /// tied to the attribute.
	    /// </summary>
	    [AttributeInfoPrimitiveAttribute("ColorIndex", "", "IsValidColorIndex", Conversions.ConversionType.ui4, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)] 
		public uint ColorIndex
		{
		   	get
		    { 
		    	// An absent attribute has no value to return, so this getter throws instead of
		    	// returning 0. Check IsValidColorIndex before reading.
		    	if ( m_IsValidColorIndex == false ) throw new LtInvalidStateException("The Property ColorIndex is not valid. Set ColorIndexValid = true"  );
		     	return m_ColorIndex;
		   	}
		   	set
		   	{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "ColorIndex", m_ColorIndex, value);
		      	// Any assignment marks the attribute present, including an assignment of 0.
		      	m_IsValidColorIndex = true;
		      	m_ColorIndex = value;
		      	NotifyPropertyChanged("ColorIndex");
		   	}
		}

		/// <summary>
		/// The value is reset only when the flag actually changes, and this setter makes no undo or
		/// change-notification call. For example, after ColorIndex = 5, setting the flag to false
		/// and then back to true makes ColorIndex return 0, not 5.
		/// </summary>
		public bool IsValidColorIndex
		{
		    get { return m_IsValidColorIndex; }
		    set
		   	{
		     	if (value != m_IsValidColorIndex)
		       	{
		      			m_ColorIndex = 0;
		     		m_IsValidColorIndex= value;
		      	}
		  	}
		}

		
	    [AttributeInfoPrimitiveAttribute("MediaFileName", "", "IsValidMediaFileName", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)] 
		public string MediaFileName
		{
		   	get
		    { 
		    	// Same rule as ColorIndex: reading MediaFileName while it is absent throws rather
		    	// than returning an empty string.
		    	if ( m_IsValidMediaFileName == false ) throw new LtInvalidStateException("The Property MediaFileName is not valid. Set MediaFileNameValid = true"  );
		     	return m_MediaFileName;
		   	}
		   	set
		   	{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "MediaFileName", m_MediaFileName, value);
		      	// The whitespace step runs after the undo report, so the undo manager sees the raw
		      	// value, while the field stores the processed one.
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
		     	// Switching the flag either way clears the stored name to an empty string.
		     	if (value != m_IsValidMediaFileName)
		       	{
		      			m_MediaFileName = "";
		     		m_IsValidMediaFileName= value;
		      	}
		  	}
		}

		
	    [AttributeInfoPrimitiveAttribute("MediaHeight", "", "IsValidMediaHeight", Conversions.ConversionType.ui4, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)] 
		public uint MediaHeight
		{
		   	get
		    { 
		    	// MediaHeight and MediaWidth below are independent attributes. Setting one marks
		    	// only that one present.
		    	if ( m_IsValidMediaHeight == false ) throw new LtInvalidStateException("The Property MediaHeight is not valid. Set MediaHeightValid = true"  );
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

		public bool IsValidMediaHeight
		{
		    get { return m_IsValidMediaHeight; }
		    set
		   	{
		     	if (value != m_IsValidMediaHeight)
		       	{
		      			// Changing the flag resets the height to 0, so turning it back on does not
		      			// restore an earlier value.
		      			m_MediaHeight = 0;
		     		m_IsValidMediaHeight= value;
		      	}
		  	}
		}

		
	    [AttributeInfoPrimitiveAttribute("MediaWidth", "", "IsValidMediaWidth", Conversions.ConversionType.ui4, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)] 
		public uint MediaWidth
		{
		   	get
		    { 
		    	if ( m_IsValidMediaWidth == false ) throw new LtInvalidStateException("The Property MediaWidth is not valid. Set MediaWidthValid = true"  );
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

		public bool IsValidMediaWidth
		{
		    get { return m_IsValidMediaWidth; }
		    set
		   	{
		     	if (value != m_IsValidMediaWidth)
		       	{
		      			// Changing the flag resets the width to 0, so turning it back on does not
		      			// restore an earlier value.
		      			m_MediaWidth = 0;
		     		m_IsValidMediaWidth= value;
		      	}
		  	}
		}

		
	    [AttributeInfoPrimitiveAttribute("PauseWhileShown", "", "IsValidPauseWhileShown", Conversions.ConversionType.Bool, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)] 
		public bool PauseWhileShown
		{
		   	get
		    { 
		    	// An absent PauseWhileShown throws here instead of reading as false, which keeps
		    	// "absent" distinct from "false".
		    	if ( m_IsValidPauseWhileShown == false ) throw new LtInvalidStateException("The Property PauseWhileShown is not valid. Set PauseWhileShownValid = true"  );
		     	return m_PauseWhileShown;
		   	}
		   	set
		   	{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "PauseWhileShown", m_PauseWhileShown, value);
		      	m_IsValidPauseWhileShown = true;
		      	m_PauseWhileShown = value;
		      	NotifyPropertyChanged("PauseWhileShown");
		   	}
		}

		public bool IsValidPauseWhileShown
		{
		    get { return m_IsValidPauseWhileShown; }
		    set
		   	{
		     	if (value != m_IsValidPauseWhileShown)
		       	{
		      			// Changing the flag resets the stored value to false.
		      			m_PauseWhileShown = false;
		     		m_IsValidPauseWhileShown= value;
		      	}
		  	}
		}

		
        /// <summary>
        /// Declared as a sequence child element of type TranslatableStringType.
        /// </summary>
        [ElementInfoSeqClsMndAttribute("Title", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType), false)]
        public TranslatableStringType Title
		{
			get
			{ 
			    return m_Title;
			}
			set
			{ 
				UndoManagerAccess.UndoManager.OnChanged(this, "Title", m_Title, value);
				// This null check comes after the change has already been reported to the undo
				// manager.
				Throw_IfPropertyIsNull(value, "Title");
                // Gives the assigned object the element name Title, so an object built under
                // another name is still written as this child.
                if(value != null) SetElementName(value, "Title");
				m_Title = value;
				NotifyPropertyChanged("Title");
			}
		}

		
        [ElementInfoSeqClsMndAttribute("Content", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType), false)]
        public TranslatableStringType Content
		{
			get
			{ 
			    return m_Content;
			}
			set
			{ 
				UndoManagerAccess.UndoManager.OnChanged(this, "Content", m_Content, value);
				Throw_IfPropertyIsNull(value, "Content");
                // Gives the assigned object the element name Content, whatever name it was built
                // with.
                if(value != null) SetElementName(value, "Content");
				m_Content = value;
				NotifyPropertyChanged("Content");
			}
		}

		
        [ElementInfoSeqClsMndAttribute("Buttons", "", XmlObjectBase.XmlElementType.Element, typeof(ButtonsType), true)]
        public ButtonsType Buttons
		{
			get
			{ 
			    return m_Buttons;
			}
			set
			{ 
				UndoManagerAccess.UndoManager.OnChanged(this, "Buttons", m_Buttons, value);
				Throw_IfPropertyIsNull(value, "Buttons");
                // Gives the assigned object the element name Buttons, whatever name it was built
                // with.
                if(value != null) SetElementName(value, "Buttons");
				m_Buttons = value;
				NotifyPropertyChanged("Buttons");
			}
		}

		
        /// <summary>
        /// This is an optional child. Assigning null removes it, and only a non-null object is
        /// renamed and stored.
        /// </summary>
        [ElementInfoSeqClsOptAttribute("ReporterRoleIds", "", XmlObjectBase.XmlElementType.Element, typeof(ReporterRoleIdsType))]
        public ReporterRoleIdsType ReporterRoleIds
		{
			get
			{ 
			    return m_ReporterRoleIds;
			}
			set
			{ 
				UndoManagerAccess.UndoManager.OnChanged(this, "ReporterRoleIds", m_ReporterRoleIds, value);
				if (value == null) m_ReporterRoleIds = null;
				else
				{ 
			    	SetElementName(value, "ReporterRoleIds");
					m_ReporterRoleIds = value;
				}
				NotifyPropertyChanged("ReporterRoleIds");
			}
		}

		
	    /// <summary>
	    /// Returns the same namespace as TargetNamespace.
	    /// </summary>
	    public override string Namespace
	    {
	        get { return "http://www.zalrevel.com/Scenario"; }
	    }
	    #endregion
	    
	    #region Casting methods
		/// <summary>
		/// The class is itself the XML object, so the base view is the same instance.
		/// </summary>
		public override XmlObjectBase GetBase()
		{
	 	    return this;
		}
		#endregion
	}
	#endregion

}
