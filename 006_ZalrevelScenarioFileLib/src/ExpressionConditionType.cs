namespace Zalrevel.ScenarioFileLib
{
	using LiquidTechnologies.Runtime;
	using WhitespaceUtils = LiquidTechnologies.Runtime.WhitespaceUtils;
    using System.ComponentModel;

    /// <summary>
    /// Represents an XML Element of type "ExpressionConditionType"
    /// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, 
		"ExpressionConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
	public partial class ExpressionConditionType : Zalrevel.ScenarioFile.XmlCommonBase, ISimpleConditionType
	{
		#region Internal Variables

		/// <summary>
		/// Transition has an IsValid flag; while that flag is false the getter throws instead of
		/// returning this field.
		/// </summary>
		protected Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum			m_Transition;		
		protected bool													m_IsValidTransition;
		protected bool													m_IsValidNextExecutionElementStorageId;
		protected uint													m_NextExecutionElementStorageId;
        protected TranslatableStringType m_Description;		
        protected ResponseGroupType m_Response;		
		protected string												m_IdToTest;		
		protected Zalrevel.ScenarioFileLib.Enumerations.TrueWhenEnum		m_TrueWhen;		
		protected bool													m_IsValidMustBeTrueFor_Seconds;
		protected uint													m_MustBeTrueFor_Seconds;
		protected bool													m_IsValidTimeout_Seconds;
		protected uint													m_Timeout_Seconds;
		protected Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum		m_TypeOfTimeout;		
		protected bool													m_IsValidTypeOfTimeout;
		protected bool													m_IsValidTimerId;
		protected string												m_TimerId;		
		protected string												m_Expression;		

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new Instance for the XMLElement of type ExpressionConditionType  
		/// </summary>
		public ExpressionConditionType() 
		{
			_elementName = "ExpressionConditionType";
			Init();
		}
        /// <summary>
		/// Creates a new Instance for the XMLElement of type ExpressionConditionType
		/// </summary>
		/// <param name="elementName">Name of the XML element</param>
		public ExpressionConditionType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}

		/// <summary>
		/// Initializes all class members with default values and if neccessary 
		/// creates instances for the complexType attributes
		/// </summary>
		protected override void Init()
		{
		Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			m_Transition										= Enumerations.TransitionEnum.NONE;

			// Valid from construction, so a new object reads Transition as NONE without throwing.
			m_IsValidTransition									= true;
			m_NextExecutionElementStorageId						= Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);

			m_IsValidNextExecutionElementStorageId				= true;
			m_Description										= null;

			m_Response											= null;

			m_IdToTest											= "";

			m_TrueWhen											= Enumerations.TrueWhenEnum.WHEN_TRUE;

			m_MustBeTrueFor_Seconds								= Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);

			m_IsValidMustBeTrueFor_Seconds						= true;
			m_Timeout_Seconds									= Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);

			m_IsValidTimeout_Seconds							= true;
			m_TypeOfTimeout										= Enumerations.TimeoutEnum.NONE;

			m_IsValidTypeOfTimeout								= true;
			// TimerId is the only optional attribute here that starts invalid; reading TimerId on
			// a new object throws until it is set or IsValidTimerId is set to true.
			m_IsValidTimerId									= false;
			m_TimerId											= "";

			m_Expression										= "";
		}
		#endregion
		#region Clone

		/// <summary>
		/// See Base class doc for description.
		/// </summary>
		/// <returns></returns>
		public override System.Object Clone()
		{
			//create the new Object that will be our clone.
			ExpressionConditionType obj2 = new ExpressionConditionType(this._elementName);
			
			//First I set any Primitive Fields.

			obj2.m_Transition											= this.m_Transition;
			obj2.m_IsValidTransition									= this.m_IsValidTransition;


			obj2.m_NextExecutionElementStorageId						= this.m_NextExecutionElementStorageId;
			obj2.m_IsValidNextExecutionElementStorageId					= this.m_IsValidNextExecutionElementStorageId;
			
			obj2.m_IdToTest												= this.m_IdToTest;

			obj2.m_TrueWhen												= this.m_TrueWhen;

			obj2.m_MustBeTrueFor_Seconds								= this.m_MustBeTrueFor_Seconds;
			obj2.m_IsValidMustBeTrueFor_Seconds							= this.m_IsValidMustBeTrueFor_Seconds;
			obj2.m_Timeout_Seconds										= this.m_Timeout_Seconds;
			obj2.m_IsValidTimeout_Seconds								= this.m_IsValidTimeout_Seconds;
			obj2.m_TypeOfTimeout										= this.m_TypeOfTimeout;

			obj2.m_IsValidTypeOfTimeout									= this.m_IsValidTypeOfTimeout;
			obj2.m_IsValidTimerId										= this.m_IsValidTimerId;
			obj2.m_TimerId												= this.m_TimerId;

			obj2.m_Expression											= this.m_Expression;

			//Secondly clone any fields maintained by fields such as XmlObjectCollection
            obj2.m_Description											= null;
			// The clone owns its own copies of the child elements, so later edits to the copy
			// never reach this object's Description or Response.
			if (m_Description != null)
				obj2.m_Description										= (TranslatableStringType)this.m_Description.Clone();

            obj2.m_Response												= null;
			if (m_Response != null)
				obj2.m_Response											= (ResponseGroupType)this.m_Response.Clone();


			return obj2;
		}

		#endregion
		
		#region Public Properties

		/// <summary>
		/// returns the namespace of the complexType ExpressionConditionType
		/// </summary>
		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

        
		/// <summary>
		/// Returns the value of the Transition attribute  
		/// </summary>
		[AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(Zalrevel.ScenarioFileLib.Enumerations), "TransitionEnumFromString", "TransitionEnumToString", "NONE")]
		public Zalrevel.ScenarioFileLib.Enumerations.TransitionEnum Transition
		{ 
			get
			{
				// Reading while invalid throws rather than returning the reset default, so callers
				// must check IsValidTransition first.
				if (!m_IsValidTransition) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
				return m_Transition ;
			}

			set
			{
				// The undo record is taken before the field changes, so it captures the old and
				// new values; the validity flag is not part of that record.
				UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value);
				m_Transition = value ;				
				m_IsValidTransition  = true;
				NotifyPropertyChanged("Transition");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the Transition value is output to the Xml. 
		/// A value of true indicates that the Transition should be output if it has a value. 
		/// A value of false indicates that Transition is not be output. 
		/// </summary>
		public bool IsValidTransition
		{ 
			get
			{
				return m_IsValidTransition;
			}
			set
			{
				// Only a real change resets the value, so setting the flag to its current state
				// keeps the stored Transition. Any toggle, including invalid to valid, resets it
				// to NONE.
				if (value != m_IsValidTransition)
				{
					m_Transition = Enumerations.TransitionEnum.NONE;
					m_IsValidTransition = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the NextExecutionElementStorageId attribute  
		/// </summary>
		[AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", Conversions.ConversionType.UI4, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint NextExecutionElementStorageId
		{ 
			get
			{
				if (!m_IsValidNextExecutionElementStorageId) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
				return m_NextExecutionElementStorageId ;
			}

			set
			{
				// The setter always marks the value valid, so assigning any uint, including 0,
				// makes the attribute count as present.
				UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value);
				m_IsValidNextExecutionElementStorageId = true;
				m_NextExecutionElementStorageId = value ;				
				NotifyPropertyChanged("NextExecutionElementStorageId");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the NextExecutionElementStorageId value is output to the Xml. 
		/// A value of true indicates that the NextExecutionElementStorageId should be output if it has a value. 
		/// A value of false indicates that NextExecutionElementStorageId is not be output. 
		/// </summary>
		public bool IsValidNextExecutionElementStorageId
		{ 
			get
			{
				return m_IsValidNextExecutionElementStorageId;
			}
			set
			{
				// Toggling either way puts the id back to 0; re-validating does not restore the
				// earlier number.
				if (value != m_IsValidNextExecutionElementStorageId)
				{
					m_NextExecutionElementStorageId = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidNextExecutionElementStorageId = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the Description element  
		/// </summary>
		[ElementInfoSeqClsOpt("Description", "", XmlObjectBase.XmlElementType.Class, typeof(TranslatableStringType))]
        public TranslatableStringType Description
		{ 
			get
			{
				return m_Description;
			}

			// Null clears the optional Description element. A non-null value is renamed to
			// "Description" so it writes under that tag whatever name it was built with.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
				if (value ==null) m_Description = null;
				else
				{
					SetElementName(value, "Description");
					m_Description= value;
				}
				NotifyPropertyChanged("Description");
			}
		}  

		/// <summary>
		/// Returns the value of the Response element  
		/// </summary>
		[ElementInfoSeqClsOpt("Response", "", XmlObjectBase.XmlElementType.Class, typeof(ResponseGroupType))]
        public ResponseGroupType Response
		{ 
			get
			{
				return m_Response;
			}

			// Same rule as Description: null removes the optional Response element, and a non-null
			// value is renamed to "Response" before it is stored.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value);
				if (value ==null) m_Response = null;
				else
				{
					SetElementName(value, "Response");
					m_Response= value;
				}
				NotifyPropertyChanged("Response");
			}
		}  

		/// <summary>
		/// Returns the value of the IdToTest attribute  
		/// </summary>
		[AttributeInfoPrimitive("IdToTest", "", "", Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string IdToTest
		{ 
			get
			{
				return m_IdToTest ;
			}

			// IdToTest has no IsValid flag, so it is always read and written. Its default is the
			// empty string.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", m_IdToTest, value);
				// Whitespace is normalised after the undo record is taken, so the undo entry holds
				// the raw value passed in, not the stored one.
				value = WhitespaceUtils.Preserve( value);
				m_IdToTest = value ;				
				NotifyPropertyChanged("IdToTest");
			}
		}  

		/// <summary>
		/// Returns the value of the TrueWhen attribute  
		/// </summary>
		[AttributeInfoEnum("TrueWhen", "", typeof(Zalrevel.ScenarioFileLib.Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null)]
		public Zalrevel.ScenarioFileLib.Enumerations.TrueWhenEnum TrueWhen
		{ 
			get
			{
				return m_TrueWhen ;
			}

			// TrueWhen has no validity flag and defaults to WHEN_TRUE.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", m_TrueWhen, value);
				m_TrueWhen = value ;				
				NotifyPropertyChanged("TrueWhen");
			}
		}  

		/// <summary>
		/// Returns the value of the MustBeTrueFor_Seconds attribute  
		/// </summary>
		[AttributeInfoPrimitive("MustBeTrueFor_Seconds", "", "IsValidMustBeTrueFor_Seconds", Conversions.ConversionType.UI4, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint MustBeTrueFor_Seconds
		{ 
			get
			{
				if (!m_IsValidMustBeTrueFor_Seconds) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
				return m_MustBeTrueFor_Seconds ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value);
				m_IsValidMustBeTrueFor_Seconds = true;
				m_MustBeTrueFor_Seconds = value ;				
				NotifyPropertyChanged("MustBeTrueFor_Seconds");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the MustBeTrueFor_Seconds value is output to the Xml. 
		/// A value of true indicates that the MustBeTrueFor_Seconds should be output if it has a value. 
		/// A value of false indicates that MustBeTrueFor_Seconds is not be output. 
		/// </summary>
		public bool IsValidMustBeTrueFor_Seconds
		{ 
			get
			{
				return m_IsValidMustBeTrueFor_Seconds;
			}
			set
			{
				// Toggling in either direction resets the seconds to 0, so after turning the flag
				// off and on again the getter returns 0.
				if (value != m_IsValidMustBeTrueFor_Seconds)
				{
					m_MustBeTrueFor_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidMustBeTrueFor_Seconds = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the Timeout_Seconds attribute  
		/// </summary>
		[AttributeInfoPrimitive("Timeout_Seconds", "", "IsValidTimeout_Seconds", Conversions.ConversionType.UI4, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint Timeout_Seconds
		{ 
			get
			{
				if (!m_IsValidTimeout_Seconds) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
				return m_Timeout_Seconds ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Timeout_Seconds", m_Timeout_Seconds, value);
				m_IsValidTimeout_Seconds = true;
				m_Timeout_Seconds = value ;				
				NotifyPropertyChanged("Timeout_Seconds");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the Timeout_Seconds value is output to the Xml. 
		/// A value of true indicates that the Timeout_Seconds should be output if it has a value. 
		/// A value of false indicates that Timeout_Seconds is not be output. 
		/// </summary>
		public bool IsValidTimeout_Seconds
		{ 
			get
			{
				return m_IsValidTimeout_Seconds;
			}
			set
			{
				// Same reset rule as MustBeTrueFor_Seconds: any change of the flag puts
				// Timeout_Seconds back to 0.
				if (value != m_IsValidTimeout_Seconds)
				{
					m_Timeout_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidTimeout_Seconds = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the TypeOfTimeout attribute  
		/// </summary>
		[AttributeInfoEnum("TypeOfTimeout", "", "IsValidTypeOfTimeout", typeof(Zalrevel.ScenarioFileLib.Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString", "NONE")]
		public Zalrevel.ScenarioFileLib.Enumerations.TimeoutEnum TypeOfTimeout
		{ 
			get
			{
				if (!m_IsValidTypeOfTimeout) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
				return m_TypeOfTimeout ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", m_TypeOfTimeout, value);
				m_TypeOfTimeout = value ;				
				m_IsValidTypeOfTimeout = true;
				NotifyPropertyChanged("TypeOfTimeout");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the TypeOfTimeout value is output to the Xml. 
		/// A value of true indicates that the TypeOfTimeout should be output if it has a value. 
		/// A value of false indicates that TypeOfTimeout is not be output. 
		/// </summary>
		public bool IsValidTypeOfTimeout
		{ 
			get
			{
				return m_IsValidTypeOfTimeout;
			}
			set
			{
				// Any change of the flag resets TypeOfTimeout to NONE.
				if (value != m_IsValidTypeOfTimeout)
				{
					m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
					m_IsValidTypeOfTimeout = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the TimerId attribute  
		/// </summary>
		[AttributeInfoPrimitive("TimerId", "", "IsValidTimerId", Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string TimerId
		{ 
			get
			{
				if (!m_IsValidTimerId) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
				return m_TimerId ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", m_TimerId, value);
				// Setting TimerId, even to an empty string, marks it valid and clears the throw in
				// the getter.
				value = WhitespaceUtils.Preserve( value);
				m_IsValidTimerId = true;
				m_TimerId = value ;				
				NotifyPropertyChanged("TimerId");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the TimerId value is output to the Xml. 
		/// A value of true indicates that the TimerId should be output if it has a value. 
		/// A value of false indicates that TimerId is not be output. 
		/// </summary>
		public bool IsValidTimerId
		{ 
			get
			{
				return m_IsValidTimerId;
			}
			set
			{
				// Turning the flag off blanks the id, and turning it back on leaves it as "", not
				// the earlier value.
				if (value != m_IsValidTimerId)
				{
					m_TimerId = "";
					m_IsValidTimerId = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the Expression attribute  
		/// </summary>
		[AttributeInfoPrimitive("Expression", "", "", Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string Expression
		{ 
			get
			{
				return m_Expression ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Expression", m_Expression, value);
				value = WhitespaceUtils.Preserve( value);
				m_Expression = value ;				
				NotifyPropertyChanged("Expression");
			}
		}  

		/// <summary>
		/// Returns the Namespace of the XmlElement
		/// </summary>
		public override string Namespace { get { return "http://www.zalrevel.com/Scenario";}}
		#endregion

        #region Public Methods

		/// <summary>
		/// Performs Downcast and returns as type XmlObjectBase.
		/// </summary>
		/// <returns>return as XmlObjectBase</returns>
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
		{
			return this; 
		}
        #endregion

    }
}
