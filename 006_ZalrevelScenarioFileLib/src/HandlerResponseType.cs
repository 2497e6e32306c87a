namespace Zalrevel.ScenarioFileLib
{
	using LiquidTechnologies.Runtime;
	using WhitespaceUtils = LiquidTechnologies.Runtime.WhitespaceUtils;
    using Enumerations = Zalrevel.ScenarioFileLib.Enumerations;

    /// <summary>
    /// Represents an XML Element of type "HandlerResponseType"
    /// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, 
		"HandlerResponseType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public partial class HandlerResponseType : Zalrevel.ScenarioFile.XmlCommonBase
	{
		#region Internal Variables

		protected bool													m_IsValidStopAllOther;
		protected bool													m_StopAllOther;
		protected Zalrevel.ScenarioFile.XmlObjectCollection<HandlerType> m_HandlerCol;

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new Instance for the XMLElement of type HandlerResponseType  
		/// </summary>
		public HandlerResponseType() 
		{
			_elementName = "HandlerResponseType";
			Init();
		}
        /// <summary>
		/// Creates a new Instance for the XMLElement of type HandlerResponseType
		/// </summary>
		/// <param name="elementName">Name of the XML element</param>
		public HandlerResponseType(string elementName) 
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
			// StopAllOther defaults to false and is valid from the start, so a new response reads
			// false.
			m_StopAllOther										= Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);

			m_IsValidStopAllOther								= true;
			// The handler list may be empty (minimum 0, unbounded maximum).
			m_HandlerCol										= new Zalrevel.ScenarioFile.XmlObjectCollection<HandlerType>("Handler", "", 0, -1, false);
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
			HandlerResponseType obj2 = new HandlerResponseType(this._elementName);
			
			//First I set any Primitive Fields.

			obj2.m_StopAllOther											= this.m_StopAllOther;
			obj2.m_IsValidStopAllOther									= this.m_IsValidStopAllOther;
			//Secondly clone any fields maintained by fields such as XmlObjectCollection
			foreach(HandlerType obj in this.m_HandlerCol)			{
				// Handlers are cloned one by one in their original order, so the copy is
				// independent but keeps the same sequence.
				obj2.m_HandlerCol.Add((HandlerType)obj.Clone());
			}

			return obj2;
		}

		#endregion
		
		#region Public Properties

		/// <summary>
		/// returns the namespace of the complexType HandlerResponseType
		/// </summary>
		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

        
		/// <summary>
		/// Returns the value of the StopAllOther attribute  
		/// </summary>
		[AttributeInfoPrimitive("StopAllOther", "", "IsValidStopAllOther", Conversions.ConversionType.BOOLEAN, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
		public bool StopAllOther
		{ 
			get
			{
				if (!m_IsValidStopAllOther) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property StopAllOther is not valid. Set StopAllOtherValid = true");
				return m_StopAllOther ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "StopAllOther", m_StopAllOther, value);
				m_IsValidStopAllOther = true;
				m_StopAllOther = value ;				
				NotifyPropertyChanged("StopAllOther");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the StopAllOther value is output to the Xml. 
		/// A value of true indicates that the StopAllOther should be output if it has a value. 
		/// A value of false indicates that StopAllOther is not be output. 
		/// </summary>
		public bool IsValidStopAllOther
		{ 
			get
			{
				return m_IsValidStopAllOther;
			}
			set
			{
				// Any change of the flag resets StopAllOther to false; re-validating does not
				// bring back an earlier true.
				if (value != m_IsValidStopAllOther)
				{
					m_StopAllOther = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidStopAllOther = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the Handler element  
		/// </summary>
		[ElementInfoSeqClsCol("Handler", "", XmlObjectBase.XmlElementType.Class)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<HandlerType> HandlerCol
		{ 
			get
			{
				return m_HandlerCol;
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
