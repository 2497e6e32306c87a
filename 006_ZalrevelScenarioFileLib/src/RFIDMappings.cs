/*
 * Wraps a list of RFIDMappingType entries, each read and written as an RFIDMapping child element.
 * Init creates the list once and RFIDMappingCol only exposes it, so callers add or remove entries
 * on that instance rather than replace it.
 */
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementInitialized, "RFIDMappings", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class RFIDMappings : XmlCommonBase
	{
		#region Constructor

		public RFIDMappings() 
		{
			_elementName = "RFIDMappings";
			Init();
		}

		public RFIDMappings(string elementName) 
		{
			_elementName = elementName;
			Init();
		}

		#endregion

		#region Initialisation

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;

			// The list starts empty, and its entries take the element name RFIDMapping.
			m_RFIDMappingCol = new XmlObjectCollection<RFIDMappingType>("RFIDMapping", "", 0, -1, false);
		}

		#endregion

		#region Clone
		public override object Clone()
		{
			RFIDMappings tempClone = new RFIDMappings(_elementName);

			// Clones each entry in order into the copy's own list, so the copy shares no mapping
			// objects with the original.
			foreach(RFIDMappingType singleInstance in m_RFIDMappingCol)
				tempClone.m_RFIDMappingCol.Add((RFIDMappingType)singleInstance.Clone());

			return tempClone;
		}


		#endregion

		#region Properties

		protected override string TargetNamespace
		{
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		#endregion

		#region Public Members

		#region RFIDMappingCol Support

		[ElementInfoSeqClsCol("RFIDMapping", "", XmlObjectBase.XmlElementType.ElementInitialized)]
		public XmlObjectCollection<RFIDMappingType> RFIDMappingCol	
		{
			get
			{
				return m_RFIDMappingCol;
			}
		}
		#endregion // RFIDMappingCol Support


		#endregion

		#region Namespace

		public override string Namespace 
		{ 
			get { return "http://www.zalrevel.com/Scenario"; } 
		}
		#endregion // Namespace


		#region GetBase
		public override XmlObjectBase GetBase() 
		{ 
			return this; 
		}
		#endregion // GetBase

		#region Innards

        protected XmlObjectCollection<RFIDMappingType> m_RFIDMappingCol;


        #endregion
	}
}
