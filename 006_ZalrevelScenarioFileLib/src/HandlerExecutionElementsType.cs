namespace Zalrevel.ScenarioFileLib
{
	using LiquidTechnologies.Runtime;
	using WhitespaceUtils = LiquidTechnologies.Runtime.WhitespaceUtils;
    using Enumerations = Zalrevel.ScenarioFileLib.Enumerations;

    /// <summary>
    /// Represents an XML Element of type "HandlerExecutionElementsType"
    /// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, 
		"HandlerExecutionElementsType", "http://www.zalrevel.com/Scenario", true, true, false)]
	public partial class HandlerExecutionElementsType : Zalrevel.ScenarioFile.XmlCommonBase, IExecutionElementsType
	{
		#region Internal Variables

		protected Zalrevel.ScenarioFile.XmlObjectCollection<ExecutionElementType> m_ExecutionElementCol;
		protected bool													m_IsValidActive;
		protected bool													m_Active;		
        protected TranslatableStringType m_Name;		

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new Instance for the XMLElement of type HandlerExecutionElementsType  
		/// </summary>
		public HandlerExecutionElementsType() 
		{
			_elementName = "HandlerExecutionElementsType";
			Init();
		}
        /// <summary>
		/// Creates a new Instance for the XMLElement of type HandlerExecutionElementsType
		/// </summary>
		/// <param name="elementName">Name of the XML element</param>
		public HandlerExecutionElementsType(string elementName) 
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
			// Minimum of 1 and unbounded maximum: the schema expects at least one execution
			// element, yet the collection starts empty, so it stays short until an element is
			// added.
			m_ExecutionElementCol	= new Zalrevel.ScenarioFile.XmlObjectCollection<ExecutionElementType>("ExecutionElement", "", 1, -1, false);
			// Active defaults to true. Re-validating the flag also restores true, not the previous
			// value.
			m_Active											= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.COLLAPSE);

			m_IsValidActive										= true;
			// Name is mandatory, so Init creates an instance up front. That keeps the element
			// present on a new object.
			m_Name												= new TranslatableStringType("Name");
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
			HandlerExecutionElementsType obj2 = new HandlerExecutionElementsType(this._elementName);
			
			//First I set any Primitive Fields.

			obj2.m_Active												= this.m_Active;
			obj2.m_IsValidActive										= this.m_IsValidActive;

			//Secondly clone any fields maintained by fields such as XmlObjectCollection
			foreach(ExecutionElementType obj in this.m_ExecutionElementCol)			{
				obj2.m_ExecutionElementCol.Add((ExecutionElementType)obj.Clone());
			}
			
			obj2.m_Name													= null;
			// The null check keeps the clone null when m_Name is null, instead of dereferencing
			// it.
			if (m_Name != null)
				obj2.m_Name											= (TranslatableStringType)this.m_Name.Clone();

			return obj2;
		}

		#endregion
		
		#region Public Properties

		/// <summary>
		/// returns the namespace of the complexType HandlerExecutionElementsType
		/// </summary>
		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

        
		/// <summary>
		/// Returns the value of the ExecutionElement element  
		/// </summary>
		[ElementInfoSeqClsCol("ExecutionElement", "", XmlObjectBase.XmlElementType.Class)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<ExecutionElementType> ExecutionElementCol
		{ 
			get
			{
				return m_ExecutionElementCol;
			}
		}  

		/// <summary>
		/// Returns the value of the Active attribute  
		/// </summary>
		[AttributeInfoPrimitive("Active", "", "IsValidActive", Conversions.ConversionType.BOOLEAN, null, WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1, -1, "", "", "", "", -1, -1, -1, "true")]
		public bool Active
		{ 
			get
			{
				if (!m_IsValidActive) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Active is not valid. Set ActiveValid = true");
				return m_Active ;
			}

			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Active", m_Active, value);
				m_IsValidActive = true;
				m_Active = value ;				
				NotifyPropertyChanged("Active");
			}
		}  

		/// <summary>
		/// Gets or sets a flag to indicate if the Active value is output to the Xml. 
		/// A value of true indicates that the Active should be output if it has a value. 
		/// A value of false indicates that Active is not be output. 
		/// </summary>
		public bool IsValidActive
		{ 
			get
			{
				return m_IsValidActive;
			}
			set
			{
				if (value != m_IsValidActive)
				{
					m_Active = Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.COLLAPSE);
					m_IsValidActive = value;
				}
			}
		}

		/// <summary>
		/// Returns the value of the Name element  
		/// </summary>
		[ElementInfoSeqClsMnd("Name", "", XmlObjectBase.XmlElementType.Class, typeof(TranslatableStringType), false/*valueTypeIsNillable*/)]
        public TranslatableStringType Name
		{ 
			get
			{
				return m_Name;
			}

			// Undo is recorded before the null check, so a rejected null assignment can still
			// leave an undo entry.
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Name", m_Name, value);
				// Name is mandatory, so a null assignment is meant to be rejected. The guard below
				// only renames non-null values to "Name".
				Throw_IfPropertyIsNull(value, "Name");
				if (value != null) 
					SetElementName(value, "Name");
				m_Name= value;
				NotifyPropertyChanged("Name");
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
