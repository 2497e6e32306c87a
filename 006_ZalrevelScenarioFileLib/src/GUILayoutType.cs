namespace Zalrevel.ScenarioFileLib
{
	using LiquidTechnologies.Runtime;
	using WhitespaceUtils = LiquidTechnologies.Runtime.WhitespaceUtils;
    using Enumerations = Zalrevel.ScenarioFileLib.Enumerations;

    /// <summary>
    /// Represents an XML Element of type "GUILayoutType"
    /// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, 
		"GUILayoutType", "http://www.zalrevel.com/Scenario", true, true, false)]
	public partial class GUILayoutType : Zalrevel.ScenarioFile.XmlCommonBase, IResponseType
	{
		#region Internal Variables

		protected bool													m_IsValidDelay_Seconds;		
		protected uint													m_Delay_Seconds;
		protected string												m_FileName;		
        protected ReporterRoleIdsType m_ReporterRoleIds;		

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new Instance for the XMLElement of type GUILayoutType  
		/// </summary>
		public GUILayoutType() 
		{
			_elementName = "GUILayoutType";
			Init();
		}
        /// <summary>
		/// Creates a new Instance for the XMLElement of type GUILayoutType
		/// </summary>
		/// <param name="elementName">Name of the XML element</param>
		public GUILayoutType(string elementName) 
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
			m_Delay_Seconds										= Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);

			// Delay_Seconds starts valid at 0, so a new layout reads a delay of zero instead of
			// throwing.
			m_IsValidDelay_Seconds								= true;
			m_FileName											= "";

			m_ReporterRoleIds									= null;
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
			GUILayoutType obj2 = new GUILayoutType(this._elementName);
			
			//First I set any Primitive Fields.

			obj2.m_Delay_Seconds										= this.m_Delay_Seconds;
			obj2.m_IsValidDelay_Seconds									= this.m_IsValidDelay_Seconds;

			
			obj2.m_FileName												= this.m_FileName;


			//Secondly clone any fields maintained by fields such as XmlObjectCollection
            obj2.m_ReporterRoleIds										= null;
			// ReporterRoleIds is optional, so a null child stays null in the clone instead of
			// being cloned.
			if (m_ReporterRoleIds != null)
				obj2.m_ReporterRoleIds								= (ReporterRoleIdsType)this.m_ReporterRoleIds.Clone();


			return obj2;
		}

		#endregion
		
		#region Public Properties

		/// <summary>
		/// returns the namespace of the complexType GUILayoutType
		/// </summary>
		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

        
		/// <summary>
		/// Returns the value of the Delay_Seconds attribute  
		/// </summary>
		[AttributeInfoPrimitive("Delay_Seconds", "", "IsValidDelay_Seconds", Conversions.ConversionType.UI4, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
		public uint Delay_Seconds
		{ 
			get
			{
				if (!m_IsValidDelay_Seconds) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
				return m_Delay_Seconds ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value);
				m_IsValidDelay_Seconds = true;
				m_Delay_Seconds = value ;				
				NotifyPropertyChanged("Delay_Seconds");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the Delay_Seconds value is output to the Xml. 
		/// A value of true indicates that the Delay_Seconds should be output if it has a value. 
		/// A value of false indicates that Delay_Seconds is not be output. 
		/// </summary>
		public bool IsValidDelay_Seconds
		{ 
			get
			{
				return m_IsValidDelay_Seconds;
			}
			set
			{
				// A change of the flag resets the delay to 0 either way; re-validating gives 0,
				// not the former delay.
				if (value != m_IsValidDelay_Seconds)
				{
					m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidDelay_Seconds = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the FileName attribute  
		/// </summary>
		[AttributeInfoPrimitive("FileName", "", "", Conversions.ConversionType.STRING, null, WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public string FileName
		{ 
			get
			{
				return m_FileName ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "FileName", m_FileName, value);
				// FileName has no validity flag. Its default is "", and whitespace is preserved as
				// given.
				value = WhitespaceUtils.Preserve( value);
				m_FileName = value ;				
				NotifyPropertyChanged("FileName");
			}
		}  

		/// <summary>
		/// Returns the value of the ReporterRoleIds element  
		/// </summary>
		[ElementInfoSeqClsOpt("ReporterRoleIds", "", XmlObjectBase.XmlElementType.Class, typeof(ReporterRoleIdsType))]
        public ReporterRoleIdsType ReporterRoleIds
		{ 
			get
			{
				return m_ReporterRoleIds;
			}

			// Null removes the optional ReporterRoleIds element. Any other value is renamed to
			// "ReporterRoleIds" before it is stored.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ReporterRoleIds", m_ReporterRoleIds, value);
				if (value ==null) m_ReporterRoleIds = null;
				else
				{
					SetElementName(value, "ReporterRoleIds");
					m_ReporterRoleIds= value;
				}
				NotifyPropertyChanged("ReporterRoleIds");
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
