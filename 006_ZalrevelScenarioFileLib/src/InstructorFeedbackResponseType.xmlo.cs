/*
 * Holds one instructor feedback response of the scenario XML and makes it available through
 * IResponseType. It carries an optional delay, an optional feedback kind, an optional color index,
 * a mandatory translatable feedback text and an optional list of reporter role ids. Init sets the
 * defaults, and Clone deep-copies the child objects. Setters report to the undo manager, store the
 * value and then notify, and each optional attribute is guarded by an IsValid flag that its getter
 * checks.
 */
using System;
using System.Xml.Schema ;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile ;

namespace Zalrevel.ScenarioFileLib
{ 
	#region  InstructorFeedbackResponseType 
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InstructorFeedbackResponseType", "http://www.zalrevel.com/Scenario",  true, true, false)]
	public class InstructorFeedbackResponseType : XmlCommonBase, IResponseType
	{

		#region  Constructors 

        public InstructorFeedbackResponseType() 
        {
        	_elementName = "InstructorFeedbackResponseType";
			Init();
		}

        public InstructorFeedbackResponseType(string elementName) 
        {
			_elementName = elementName;
			Init();
		}
		#endregion
		
		#region  Properties 

		/// <summary>
		/// Each IsValid flag records whether its optional attribute is present, and the paired
		/// value is only returned while the flag is true.
		/// </summary>
		protected bool m_IsValidDelay_Seconds;
		protected uint m_Delay_Seconds;
		protected Enumerations.FeedbackEnum m_FeedbackType;
		protected bool m_IsValidFeedbackType;
		protected bool m_IsValidColorIndex;
		protected uint m_ColorIndex;
        protected TranslatableStringType m_Feedback;
        protected ReporterRoleIdsType m_ReporterRoleIds;

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
			m_Delay_Seconds = 0;
			// Unlike the other optional attributes, the delay starts present with the value 0, so
			// reading Delay_Seconds on a new object returns 0 instead of throwing.
			m_IsValidDelay_Seconds = true;
			// The field holds LOG_ONLY but is marked absent, so FeedbackType throws until a value
			// is assigned.
			m_FeedbackType = Enumerations.FeedbackEnum.LOG_ONLY;
			m_IsValidFeedbackType = false;
			m_ColorIndex = 0;
			m_IsValidColorIndex = false;
            // Feedback is mandatory and starts as an empty object under its tag, while
            // ReporterRoleIds stays null until it is assigned.
            m_Feedback = new TranslatableStringType("Feedback");
            m_ReporterRoleIds = null;
		}

		/// <summary>
		/// Value fields are copied, and Feedback and ReporterRoleIds are cloned, so the copy shares
		/// no child objects with this instance.
		/// </summary>
		public override Object Clone() 
		{
			InstructorFeedbackResponseType result = new InstructorFeedbackResponseType(_elementName);
			result.m_Delay_Seconds = m_Delay_Seconds;
			result.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
			result.m_FeedbackType = m_FeedbackType;
			result.m_IsValidFeedbackType = m_IsValidFeedbackType;
			result.m_ColorIndex = m_ColorIndex;
			result.m_IsValidColorIndex = m_IsValidColorIndex;
            // The field is cleared first so that a null source child stays null instead of keeping
            // the object Init made.
            result.m_Feedback = null;
            if(m_Feedback != null) result.m_Feedback = (TranslatableStringType) m_Feedback.Clone();
            result.m_ReporterRoleIds = null;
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

		
	    [AttributeInfoPrimitiveAttribute("Delay_Seconds", "", "IsValidDelay_Seconds", Conversions.ConversionType.ui4, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")] 
		public uint Delay_Seconds
		{
		   	get
		    { 
		    	// The delay only throws after IsValidDelay_Seconds has been switched off, since it
		    	// starts out valid.
		    	if ( m_IsValidDelay_Seconds == false ) throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true"  );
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
		    get { return m_IsValidDelay_Seconds; }
		    set
		   	{
		     	// Changing the flag resets the delay to 0. Switching it off makes the getter
		     	// throw, and switching it back on makes the getter return 0.
		     	if (value != m_IsValidDelay_Seconds)
		       	{
		      			m_Delay_Seconds = 0;
		     		m_IsValidDelay_Seconds= value;
		      	}
		  	}
		}

		
	    /// <summary>
	    /// The metadata ties the enum to IsValidFeedbackType and to the named conversion methods.
	    /// </summary>
	    [AttributeInfoEnumAttribute("FeedbackType", "", "IsValidFeedbackType",typeof(Enumerations), "FeedbackEnumFromString", "FeedbackEnumToString", null)]
		public Enumerations.FeedbackEnum FeedbackType
		{
		   	get
		    { 
		    	if ( m_IsValidFeedbackType == false ) throw new LtInvalidStateException("The Property FeedbackType is not valid. Set FeedbackTypeValid = true"  );
		     	return m_FeedbackType;
		   	}
		   	set
		   	{ 
            	UndoManagerAccess.UndoManager.OnChanged(this, "FeedbackType", m_FeedbackType, value);
				// Here the value is stored before the flag, the reverse of the other setters.
				// Nothing runs between the two lines, so the result is the same.
				m_FeedbackType = value;
				m_IsValidFeedbackType = true;
				NotifyPropertyChanged("FeedbackType");
			}
		}

		public bool IsValidFeedbackType
		{
		    get { return m_IsValidFeedbackType; }
		    set
		   	{
		     	if (value != m_IsValidFeedbackType)
		       	{
		      			// Changing the flag puts the value back to LOG_ONLY.
		      			m_FeedbackType = Enumerations.FeedbackEnum.LOG_ONLY;
		     		m_IsValidFeedbackType= value;
		      	}
		  	}
		}

		
	    [AttributeInfoPrimitiveAttribute("ColorIndex", "", "IsValidColorIndex", Conversions.ConversionType.ui4, null, WhitespaceUtils.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)] 
		public uint ColorIndex
		{
		   	get
		    { 
		    	// An absent color index throws instead of reading as 0.
		    	if ( m_IsValidColorIndex == false ) throw new LtInvalidStateException("The Property ColorIndex is not valid. Set ColorIndexValid = true"  );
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

		public bool IsValidColorIndex
		{
		    get { return m_IsValidColorIndex; }
		    set
		   	{
		     	if (value != m_IsValidColorIndex)
		       	{
		      			// Changing the flag resets the index to 0, so the earlier value is lost.
		      			m_ColorIndex = 0;
		     		m_IsValidColorIndex= value;
		      	}
		  	}
		}

		
        [ElementInfoSeqClsMndAttribute("Feedback", "", XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType), false)]
        public TranslatableStringType Feedback
		{
			get
			{ 
			    return m_Feedback;
			}
			set
			{ 
				UndoManagerAccess.UndoManager.OnChanged(this, "Feedback", m_Feedback, value);
				// The null check runs after the undo report.
				Throw_IfPropertyIsNull(value, "Feedback");
                // Gives the assigned object the element name Feedback, whatever name it was built
                // with.
                if(value != null) SetElementName(value, "Feedback");
				m_Feedback = value;
				NotifyPropertyChanged("Feedback");
			}
		}

		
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
				// Assigning null removes the optional list. Only a non-null value is renamed and
				// stored.
				if (value == null) m_ReporterRoleIds = null;
				else
				{ 
			    	SetElementName(value, "ReporterRoleIds");
					m_ReporterRoleIds = value;
				}
				NotifyPropertyChanged("ReporterRoleIds");
			}
		}

		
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
