/*
 * Holds a list of translatable strings, each read and written as a Role element. Init creates the
 * list, RoleCol only exposes it, and Clone copies each string into the copy's list in the same
 * order.
 */
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;

namespace Zalrevel.ScenarioFileLib
{
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.ElementInitialized, "RolesType", "http://www.zalrevel.com/Scenario", true, false, false)]
	public class RolesType : XmlCommonBase
	{
		#region Constructor

		public RolesType() 
		{
			_elementName = "RolesType";
			Init();
		}

		public RolesType(string elementName) 
		{
			_elementName = elementName;
			Init();
		}

		#endregion

		#region Initialisation

		protected override void Init()
		{
			Registration.iRegistrationIndicator = 0;

			// Created with 1 and -1, where RFIDMappings uses 0 and -1; either way, the list starts
			// empty.
			m_RoleCol = new XmlObjectCollection<TranslatableStringType>("Role", "", 1, -1, false);
		}

		#endregion

		#region Clone
		public override object Clone()
		{
			RolesType tempClone = new RolesType(_elementName);

			// Each string is cloned, so edits to a role in the copy do not reach the original.
			foreach(TranslatableStringType singleInstance in m_RoleCol)
				tempClone.m_RoleCol.Add((TranslatableStringType)singleInstance.Clone());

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

		#region RoleCol Support

		[ElementInfoSeqClsCol("Role", "", XmlObjectBase.XmlElementType.ElementInitialized)]
		public XmlObjectCollection<TranslatableStringType> RoleCol	
		{
			get
			{
				return m_RoleCol;
			}
		}
		#endregion // RoleCol Support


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

        protected XmlObjectCollection<TranslatableStringType> m_RoleCol;


        #endregion
	}
}
