/*
 * Holds a sequence of a mandatory double Value and a mandatory Unit child. Attributes on each
 * property tell the runtime how to map it to an XML element. Both constructors set the element
 * name and then run Init. Clone copies the value and clones the Unit child. Each setter raises a
 * property-changed notification.
 */
using System;
using System.Xml.Schema;
using System.Xml.XPath;
using LiquidTechnologies.Runtime;
using LiquidTechnologies.Runtime.Internal;

namespace Zalrevel.DrugFileLib 
{
	using Zalrevel.DrugFile;
	//
	// XML Schema 'UnitValueType'
	//
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Class, "UnitValueType", "http://www.zalrevel.com/DrugFile", true, false,false)]
	public class UnitValueType : XmlCommonBase
	{
		protected double m_Value;
		protected Unit m_Unit;

		public UnitValueType() : base()
		{
			_elementName = "UnitValueType";
			Init();
		}

		public UnitValueType(string elementName) : base()
		{
			_elementName = elementName;
			Init();
		}

		protected override void Init()
		{
			// Writing this static field makes Registration's static initializer run, so runtime
			// setup happens before any instance is used. The value 0 itself is not used here.
			Registration.iRegistrationIndicator = 0;
			m_Value = 0.0;
			// A fresh Unit is created on each Init, so no instance starts with a null child.
			m_Unit = new Unit("Unit");
		}

		public override object Clone()
		{
			// The clone keeps the source's element name, not the default UnitValueType.
			UnitValueType cloned = new UnitValueType(this._elementName);

			cloned.m_Value = this.m_Value;

			cloned.m_Unit =null;
			// The null check guards an instance whose Unit was cleared. In that case the clone's
			// Unit stays null.
			if (!(this.m_Unit == null)) cloned.m_Unit = (Unit)this.m_Unit.Clone();


			return cloned;
		}

	  	// Element : 'Value'
		[ElementInfoSeqPrimMnd("Value", "", null, Conversions.ConversionType.Double, null, WhitespaceUtils.WhitespaceRule.CollapseToken, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
		public double Value 
		{ 
				get { return this.m_Value; } 
			set 
			{ 
				this.m_Value = value;  
				NotifyPropertyChanged("Value");

			} 
		}

		// Element : 'Unit'
		[ElementInfoSeqClsMnd("Unit", "", XmlElementType.Class,  typeof(Unit), true)]
		public Unit Unit 
		{ 
				get { return this.m_Unit; } 
			set 
			{
				Throw_IfPropertyIsNull(value, "Unit");
				if (value != null)
				{
					// Renames whatever Unit is assigned to the element name Unit, so it takes this
					// property's tag whatever name it was built with.
					this.SetElementName(value, "Unit");
				}
				this.m_Unit = value; 
				NotifyPropertyChanged("Unit");
			} 
		}

		protected override string TargetNamespace
		{
			get
			{
				return "http://www.zalrevel.com/DrugFile";
			}
		}

		public override XmlObjectBase GetBase()
		{
			return this;
		}

		public override string Namespace
		{
			get
			{
				return "http://www.zalrevel.com/DrugFile";
			}
		}
	}
}
