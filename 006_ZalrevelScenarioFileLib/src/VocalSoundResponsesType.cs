using System;
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// VocalSoundResponsesType wraps a list of VocalSoundResponseType entries and has no attributes
	/// of its own.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Single, XmlObjectBase.XmlElementType.Sequence, "VocalSoundResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
 public class VocalSoundResponsesType: XmlCommonBase
 {
		protected XmlObjectCollection< VocalSoundResponseType > m_VocalSoundResponseCol;


		public VocalSoundResponsesType() 
		{ 
				_elementName = "VocalSoundResponsesType"; 
				Init(); 
		}
		public VocalSoundResponsesType(string elementName) 
		{ 
				_elementName = elementName; 
				Init(); 
		}

	protected override void Init()
	{
		//
		// Initialize all the members of this class.
		//
		Registration.iRegistrationIndicator = 0;
		// The minimum of 1 means at least one VocalSoundResponse is expected, with -1 taken as no
		// upper limit. A new instance starts empty, so at least one entry must be added before the
		// data fits that rule.
		m_VocalSoundResponseCol = new XmlObjectCollection< VocalSoundResponseType >("VocalSoundResponse", "", 1, -1, false);
	}

		/// <summary>
		/// Clone this object model to create a new, identical one.
		/// </summary>
		/// <returns>This method returns the new, identical, object model.</returns>
		public override object Clone() 
		{
			//
			// Initialize a new instance.
			//
			VocalSoundResponsesType newObject = new VocalSoundResponsesType(_elementName); 

			//
			// Clone all the elements of this object model.
			//
			foreach(VocalSoundResponseType t in m_VocalSoundResponseCol)
				newObject.m_VocalSoundResponseCol.Add((VocalSoundResponseType)t.Clone());


			//
			// Return the new, identical, object model.
			//
			return newObject;
		}

		protected override string TargetNamespace
		{
			//
			// Returns the target namespace for this object model.
			//
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}

		/// <summary>
		/// Gets the VocalSoundResponse collection.
		/// </summary>
		[ElementInfoSeqClsCol( "VocalSoundResponse", "", XmlObjectBase.XmlElementType.Sequence )]
		public XmlObjectCollection< VocalSoundResponseType > VocalSoundResponseCol
		{
			// The collection has no setter. Its contents are changed in place.
			get
			{
				return m_VocalSoundResponseCol;
			}
		}
		public override string Namespace
		{
			//
			// Gets the target namespace of this XML data.
			//
			get
			{
				return "http://www.zalrevel.com/Scenario";
			}
		}
		public override XmlObjectBase GetBase()
		{
			//
			// This method returns this object.
			//
			return this;
		}


 }
}
