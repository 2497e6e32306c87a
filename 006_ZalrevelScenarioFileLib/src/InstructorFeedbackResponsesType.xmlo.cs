/*
 * Wraps a list of instructor feedback responses for the scenario XML. The list lives in one
 * collection that Init creates and a get-only property exposes, so callers add and remove items on
 * that instance rather than replacing it. Clone fills the new object's own collection with clones
 * of each item.
 */
using System;
using System.Xml.Schema ;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile ;

namespace Zalrevel.ScenarioFileLib
{ 
	#region  InstructorFeedbackResponsesType 
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "InstructorFeedbackResponsesType", "http://www.zalrevel.com/Scenario",  true, false, false)]
	public class InstructorFeedbackResponsesType : XmlCommonBase
	{

		#region  Constructors 

        public InstructorFeedbackResponsesType() 
        {
        	_elementName = "InstructorFeedbackResponsesType";
			Init();
		}

        public InstructorFeedbackResponsesType(string elementName) 
        {
			_elementName = elementName;
			Init();
		}
		#endregion
		
		#region  Properties 

        protected XmlObjectCollection<InstructorFeedbackResponseType> m_InstructorFeedbackResponseCol;

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;
            // Each item in this collection is tagged InstructorFeedbackResponse.
            m_InstructorFeedbackResponseCol = new XmlObjectCollection<InstructorFeedbackResponseType>("InstructorFeedbackResponse", "", 1, -1, false);
		}

		public override Object Clone() 
		{
			InstructorFeedbackResponsesType result = new InstructorFeedbackResponsesType(_elementName);
			// Every item is cloned, in order, into the new object's own collection, so the copy
			// shares no responses with this one. An empty list gives an empty copy.
			foreach(InstructorFeedbackResponseType v in m_InstructorFeedbackResponseCol) result.m_InstructorFeedbackResponseCol.Add((InstructorFeedbackResponseType) v.Clone());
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
        /// There is no setter, so the collection instance stays fixed for the object's lifetime and
        /// every change goes through its own methods.
        /// </summary>
        [ElementInfoSeqClsColAttribute("InstructorFeedbackResponse", "", XmlObjectBase.XmlElementType.Element)]
        public XmlObjectCollection<InstructorFeedbackResponseType> InstructorFeedbackResponseCol
        {
            get
            {
                return m_InstructorFeedbackResponseCol;
            }
        }
		
	    public override string Namespace
	    {
	        get { return "http://www.zalrevel.com/Scenario"; }
	    }
	    #endregion
	    
	    #region Casting methods
		public override XmlObjectBase GetBase()
		{
	 	    return this;
		}
		#endregion
	}
	#endregion

}
