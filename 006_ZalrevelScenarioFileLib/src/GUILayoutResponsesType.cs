namespace Zalrevel.ScenarioFileLib
{
	using LiquidTechnologies.Runtime;
	using WhitespaceUtils = LiquidTechnologies.Runtime.WhitespaceUtils;
    using Enumerations = Zalrevel.ScenarioFileLib.Enumerations;

    /// <summary>
    /// Represents an XML Element of type "GUILayoutResponsesType"
    /// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, 
		"GUILayoutResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public partial class GUILayoutResponsesType : Zalrevel.ScenarioFile.XmlCommonBase
	{
		#region Internal Variables

		protected Zalrevel.ScenarioFile.XmlObjectCollection<GUILayoutType> m_GUILayoutCol;

		#endregion
		#region Constructor

		/// <summary>
		/// Creates a new Instance for the XMLElement of type GUILayoutResponsesType  
		/// </summary>
		public GUILayoutResponsesType() 
		{
			_elementName = "GUILayoutResponsesType";
			Init();
		}
        /// <summary>
		/// Creates a new Instance for the XMLElement of type GUILayoutResponsesType
		/// </summary>
		/// <param name="elementName">Name of the XML element</param>
		public GUILayoutResponsesType(string elementName) 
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
			// Built with a minimum of 0 and unbounded maximum (-1), so an empty layout list is
			// allowed.
			m_GUILayoutCol	= new Zalrevel.ScenarioFile.XmlObjectCollection<GUILayoutType>("GUILayout", "", 0, -1, false);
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
			GUILayoutResponsesType obj2 = new GUILayoutResponsesType(this._elementName);
			
			//First I set any Primitive Fields.

			//Secondly clone any fields maintained by fields such as XmlObjectCollection
			foreach(GUILayoutType obj in this.m_GUILayoutCol)			{
				// Each layout is cloned deeply, so the copy shares no GUILayoutType instances with
				// the source.
				obj2.m_GUILayoutCol.Add((GUILayoutType)obj.Clone());
			}

			return obj2;
		}

		#endregion
		
		#region Public Properties

		/// <summary>
		/// returns the namespace of the complexType GUILayoutResponsesType
		/// </summary>
		protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

        
		/// <summary>
		/// Returns the value of the GUILayout element  
		/// </summary>
		[ElementInfoSeqClsCol("GUILayout", "", XmlObjectBase.XmlElementType.Class)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<GUILayoutType> GUILayoutCol
		{ 
			// The property is get-only: callers change the collection's contents but never replace
			// the collection itself.
			get
			{
				return m_GUILayoutCol;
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
