namespace Zalrevel.ScenarioFileLib
{
	using System;
	using System.Windows;
	using LiquidTechnologies.Runtime;
	using Zalrevel.ScenarioFile;


	/// <summary>
	/// Holds at most one of many condition kinds; this is the Choice group in the attribute.
	/// _validElement names the property currently in use and is empty when none is set. The holder
	/// also stores a canvas Location, which is not part of the element choice.
	/// </summary>
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Choice,XmlObjectBase.XmlElementType.None,@"AnyConditionType",@"http://www.zalrevel.com/Scenario",true,false,false)]	// class
	public class AnyConditionType : XmlCommonBase
	{

		// ===================== CONSTRUCTOR ===========================

		public AnyConditionType()
		{
			this._elementName = "AnyConditionType";
			Init(); //initialise defaults
		}

		public AnyConditionType(
			string 				elementName
		)
		{
			this._elementName = elementName;
			Init(); //initialise defaults
		}

		#region Variables to hold simple element values

		protected TimeoutConditionType m_TimeoutCondition;
		protected AndConditionType m_AndCondition;
		protected OrConditionType m_OrCondition;
		/// <summary>
		/// EventCondition is typed by an interface, so its concrete class is built through
		/// ClassFactory when the file is loaded. Clone and SetElementName reach it through
		/// ICloneable and GetBase.
		/// </summary>
		protected ISimpleConditionType m_EventCondition;
		protected EventCountConditionType m_EventCountCondition;
		protected SingleValueConditionType m_EventValueCondition;
		protected ValueSetConditionType m_EventValueSetCondition;
		protected SingleValueConditionType m_ParamValueCondition;
		protected SingleValueConditionType m_UserDefinedValueCondition;
		protected CompositeEventConditionType m_CompositeEventCondition;
		protected DrugAmountConditionType m_DrugAmountCondition;
		protected DrugInfusionConditionType m_DrugInfusionCondition;
		protected ExpressionConditionType m_ExpressionCondition;

		#endregion Variables to hold simple element values

		#region Choice Variables

		/// <summary>
		/// Holds the name of the one non-null choice property, or is empty when no property is set.
		/// </summary>
		protected string _validElement;

		#endregion Choice Variables

		protected System.Windows.Point m_Location;

		/// <summary>
		/// Starts with no choice selected, an empty _validElement, and Location at (0,0).
		/// </summary>
		protected override void Init()
		{
			Registration.iRegistrationIndicator=0;

			// initialise member variables for this class
			m_TimeoutCondition=null;
			m_AndCondition=null;
			m_OrCondition=null;
			m_EventCondition=null;
			m_EventCountCondition=null;
			m_EventValueCondition=null;
			m_EventValueSetCondition=null;
			m_ParamValueCondition=null;
			m_UserDefinedValueCondition=null;
			m_CompositeEventCondition=null;
			m_DrugAmountCondition=null;
			m_DrugInfusionCondition=null;
			m_ExpressionCondition=null;

			_validElement="";

            
			m_Location = new System.Windows.Point(0,0);
		}

		/// <summary>
		/// Nulls every choice field and records selectedElement as the active one. This is what
		/// makes setting one property drop whichever one was set before. Any new choice field must
		/// be added here, in Init and in Clone.
		/// </summary>
		protected void ClearChoice(string selectedElement)
		{
			m_TimeoutCondition=null;
			m_AndCondition=null;
			m_OrCondition=null;
			m_EventCondition=null;
			m_EventCountCondition=null;
			m_EventValueCondition=null;
			m_EventValueSetCondition=null;
			m_ParamValueCondition=null;
			m_UserDefinedValueCondition=null;
			m_CompositeEventCondition=null;
			m_DrugAmountCondition=null;
			m_DrugInfusionCondition=null;
			m_ExpressionCondition=null;

			_validElement=selectedElement;
		}

		/// <summary>
		/// Makes a deep copy: each choice child is cloned, and the selected element name and
		/// Location are copied over. Location is a struct, so the copy cannot share it. The clone
		/// keeps this holder's element name.
		/// </summary>
		public override object Clone()
		{
			AnyConditionType clone=new AnyConditionType(this._elementName);
			
			#region Copy all complex element values
			clone.m_TimeoutCondition=null;
			if (this.m_TimeoutCondition!=null)
			{
				clone.m_TimeoutCondition=(TimeoutConditionType) this.m_TimeoutCondition.Clone();
			}

			clone.m_AndCondition=null;
			if (this.m_AndCondition!=null)
			{
				clone.m_AndCondition=(AndConditionType) this.m_AndCondition.Clone();
			}

			clone.m_OrCondition=null;
			if (this.m_OrCondition!=null)
			{
				clone.m_OrCondition=(OrConditionType) this.m_OrCondition.Clone();
			}

			clone.m_EventCondition=null;
			if (this.m_EventCondition!=null)
			{
				// The interface does not declare Clone, so the value is cast to ICloneable. A
				// concrete type that did not implement ICloneable would throw InvalidCastException
				// here.
				clone.m_EventCondition=(ISimpleConditionType) ((ICloneable) this.m_EventCondition).Clone();
			}

			clone.m_EventCountCondition=null;
			if (this.m_EventCountCondition!=null)
			{
				clone.m_EventCountCondition=(EventCountConditionType) this.m_EventCountCondition.Clone();
			}

			clone.m_EventValueCondition=null;
			if (this.m_EventValueCondition!=null)
			{
				clone.m_EventValueCondition=(SingleValueConditionType) this.m_EventValueCondition.Clone();
			}

			clone.m_EventValueSetCondition=null;
			if (this.m_EventValueSetCondition!=null)
			{
				clone.m_EventValueSetCondition=(ValueSetConditionType) this.m_EventValueSetCondition.Clone();
			}

			clone.m_ParamValueCondition=null;
			if (this.m_ParamValueCondition!=null)
			{
				clone.m_ParamValueCondition=(SingleValueConditionType) this.m_ParamValueCondition.Clone();
			}

			clone.m_UserDefinedValueCondition=null;
			if (this.m_UserDefinedValueCondition!=null)
			{
				clone.m_UserDefinedValueCondition=(SingleValueConditionType) this.m_UserDefinedValueCondition.Clone();
			}

			clone.m_CompositeEventCondition=null;
			if (this.m_CompositeEventCondition!=null)
			{
				clone.m_CompositeEventCondition=(CompositeEventConditionType) this.m_CompositeEventCondition.Clone();
			}

			clone.m_DrugAmountCondition=null;
			if (this.m_DrugAmountCondition!=null)
			{
				clone.m_DrugAmountCondition=(DrugAmountConditionType) this.m_DrugAmountCondition.Clone();
			}

			clone.m_DrugInfusionCondition=null;
			if (this.m_DrugInfusionCondition!=null)
			{
				clone.m_DrugInfusionCondition=(DrugInfusionConditionType) this.m_DrugInfusionCondition.Clone();
			}

			clone.m_ExpressionCondition=null;
			if (this.m_ExpressionCondition!=null)
			{
				clone.m_ExpressionCondition=(ExpressionConditionType) this.m_ExpressionCondition.Clone();
			}

			#endregion Copy all complex element values

			#region Copy Choice Variables

			// Copied by name so that ChoiceSelectedElement on the clone matches the child that was
			// cloned.
			clone._validElement=this._validElement;

			#endregion Copy Choice Variables

			clone.m_Location=this.m_Location;

			return clone;
		}

		// ===================== PUBLIC PROPERTIES ========================
		
		protected override string TargetNamespace
		{
			get{return "http://www.zalrevel.com/Scenario";}
		}

		/// <summary>
		/// Gets/sets the value of the TimeoutCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"TimeoutCondition",@"",XmlObjectBase.XmlElementType.None,typeof(TimeoutConditionType))]	// class
		public TimeoutConditionType TimeoutCondition
		{
			get {return m_TimeoutCondition;} 
			
			set 
			{
				// The undo record stores only this property's old value. The other choice that
				// ClearChoice drops is not recorded by this call.
				UndoManagerAccess.UndoManager.OnChanged(this, "TimeoutCondition", m_TimeoutCondition, value );
				// Passing null clears the whole choice and leaves _validElement empty. Any other
				// value makes this property the only one set. For example, setting
				// TimeoutCondition and then AndCondition leaves TimeoutCondition null and
				// ChoiceSelectedElement equal to "AndCondition".
				ClearChoice(value==null?"":"TimeoutCondition");
				if (value==null)
				{
					m_TimeoutCondition=null;
				}
				else
				{					
					// Renames the child so it is written under the TimeoutCondition tag.
					this.SetElementName(value, "TimeoutCondition");
					m_TimeoutCondition = value;
				}
				this.NotifyPropertyChanged("TimeoutCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the AndCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"AndCondition",@"",XmlObjectBase.XmlElementType.None,typeof(AndConditionType))]	// class
		public AndConditionType AndCondition
		{
			get {return m_AndCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "AndCondition", m_AndCondition, value );
				// Clears every choice first, so an "and" condition replaces whatever kind was held
				// before. Null leaves the holder with no kind chosen.
				ClearChoice(value==null?"":"AndCondition");
				if (value==null)
				{
					m_AndCondition=null;
				}
				else
				{					
					this.SetElementName(value, "AndCondition");
					m_AndCondition = value;
				}
				this.NotifyPropertyChanged("AndCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the OrCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"OrCondition",@"",XmlObjectBase.XmlElementType.None,typeof(OrConditionType))]	// class
		public OrConditionType OrCondition
		{
			get {return m_OrCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "OrCondition", m_OrCondition, value );
				// Uses the same one-of rule: a non-null value becomes the only choice, and null
				// clears them all.
				ClearChoice(value==null?"":"OrCondition");
				if (value==null)
				{
					m_OrCondition=null;
				}
				else
				{					
					this.SetElementName(value, "OrCondition");
					m_OrCondition = value;
				}
				this.NotifyPropertyChanged("OrCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the EventCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceAbsClsOptAttribute(@"EventCondition",@"",XmlObjectBase.XmlElementType.None,typeof(ClassFactory),"ISimpleConditionTypeCreateObject")]
		public ISimpleConditionType EventCondition
		{
			get {return m_EventCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EventCondition", m_EventCondition, value );
				// Uses the same one-of rule as the other choice setters.
				ClearChoice(value==null?"":"EventCondition");
				if (value==null)
				{
					m_EventCondition=null;
				}
				else
				{					
					m_EventCondition = value;
					// The interface value is renamed through GetBase, since it cannot be cast to
					// XmlObjectBase directly the way the class-typed children are.
					this.SetElementName(value.GetBase(), "EventCondition");
				}
				this.NotifyPropertyChanged("EventCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the EventCountCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"EventCountCondition",@"",XmlObjectBase.XmlElementType.None,typeof(EventCountConditionType))]	// class
		public EventCountConditionType EventCountCondition
		{
			get {return m_EventCountCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EventCountCondition", m_EventCountCondition, value );
				ClearChoice(value==null?"":"EventCountCondition");
				if (value==null)
				{
					m_EventCountCondition=null;
				}
				else
				{					
					this.SetElementName(value, "EventCountCondition");
					m_EventCountCondition = value;
				}
				this.NotifyPropertyChanged("EventCountCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the EventValueCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"EventValueCondition",@"",XmlObjectBase.XmlElementType.None,typeof(SingleValueConditionType))]	// class
		public SingleValueConditionType EventValueCondition
		{
			get {return m_EventValueCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EventValueCondition", m_EventValueCondition, value );
				// EventValueCondition, ParamValueCondition and UserDefinedValueCondition share one
				// type. Only the property used, and so the element name, tells them apart in the
				// file.
				ClearChoice(value==null?"":"EventValueCondition");
				if (value==null)
				{
					m_EventValueCondition=null;
				}
				else
				{					
					this.SetElementName(value, "EventValueCondition");
					m_EventValueCondition = value;
				}
				this.NotifyPropertyChanged("EventValueCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the EventValueSetCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"EventValueSetCondition",@"",XmlObjectBase.XmlElementType.None,typeof(ValueSetConditionType))]	// class
		public ValueSetConditionType EventValueSetCondition
		{
			get {return m_EventValueSetCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "EventValueSetCondition", m_EventValueSetCondition, value );
				ClearChoice(value==null?"":"EventValueSetCondition");
				if (value==null)
				{
					m_EventValueSetCondition=null;
				}
				else
				{					
					this.SetElementName(value, "EventValueSetCondition");
					m_EventValueSetCondition = value;
				}
				this.NotifyPropertyChanged("EventValueSetCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the ParamValueCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"ParamValueCondition",@"",XmlObjectBase.XmlElementType.None,typeof(SingleValueConditionType))]	// class
		public SingleValueConditionType ParamValueCondition
		{
			get {return m_ParamValueCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ParamValueCondition", m_ParamValueCondition, value );
				ClearChoice(value==null?"":"ParamValueCondition");
				if (value==null)
				{
					m_ParamValueCondition=null;
				}
				else
				{					
					this.SetElementName(value, "ParamValueCondition");
					m_ParamValueCondition = value;
				}
				this.NotifyPropertyChanged("ParamValueCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the UserDefinedValueCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"UserDefinedValueCondition",@"",XmlObjectBase.XmlElementType.None,typeof(SingleValueConditionType))]	// class
		public SingleValueConditionType UserDefinedValueCondition
		{
			get {return m_UserDefinedValueCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "UserDefinedValueCondition", m_UserDefinedValueCondition, value );
				ClearChoice(value==null?"":"UserDefinedValueCondition");
				if (value==null)
				{
					m_UserDefinedValueCondition=null;
				}
				else
				{					
					this.SetElementName(value, "UserDefinedValueCondition");
					m_UserDefinedValueCondition = value;
				}
				this.NotifyPropertyChanged("UserDefinedValueCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the CompositeEventCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"CompositeEventCondition",@"",XmlObjectBase.XmlElementType.None,typeof(CompositeEventConditionType))]	// class
		public CompositeEventConditionType CompositeEventCondition
		{
			get {return m_CompositeEventCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "CompositeEventCondition", m_CompositeEventCondition, value );
				ClearChoice(value==null?"":"CompositeEventCondition");
				if (value==null)
				{
					m_CompositeEventCondition=null;
				}
				else
				{					
					this.SetElementName(value, "CompositeEventCondition");
					m_CompositeEventCondition = value;
				}
				this.NotifyPropertyChanged("CompositeEventCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the DrugAmountCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"DrugAmountCondition",@"",XmlObjectBase.XmlElementType.None,typeof(DrugAmountConditionType))]	// class
		public DrugAmountConditionType DrugAmountCondition
		{
			get {return m_DrugAmountCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DrugAmountCondition", m_DrugAmountCondition, value );
				ClearChoice(value==null?"":"DrugAmountCondition");
				if (value==null)
				{
					m_DrugAmountCondition=null;
				}
				else
				{					
					this.SetElementName(value, "DrugAmountCondition");
					m_DrugAmountCondition = value;
				}
				this.NotifyPropertyChanged("DrugAmountCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the DrugInfusionCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"DrugInfusionCondition",@"",XmlObjectBase.XmlElementType.None,typeof(DrugInfusionConditionType))]	// class
		public DrugInfusionConditionType DrugInfusionCondition
		{
			get {return m_DrugInfusionCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "DrugInfusionCondition", m_DrugInfusionCondition, value );
				ClearChoice(value==null?"":"DrugInfusionCondition");
				if (value==null)
				{
					m_DrugInfusionCondition=null;
				}
				else
				{					
					this.SetElementName(value, "DrugInfusionCondition");
					m_DrugInfusionCondition = value;
				}
				this.NotifyPropertyChanged("DrugInfusionCondition");
			}
		}

		/// <summary>
		/// Gets/sets the value of the ExpressionCondition element.
		/// Setting element to null (or setting any other
		/// element in the same element choice group to a valid
		/// value) will mean that the element is no longer valid.
		/// </summary>

		[ElementInfoChoiceClsOptAttribute(@"ExpressionCondition",@"",XmlObjectBase.XmlElementType.None,typeof(ExpressionConditionType))]	// class
		public ExpressionConditionType ExpressionCondition
		{
			get {return m_ExpressionCondition;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "ExpressionCondition", m_ExpressionCondition, value );
				ClearChoice(value==null?"":"ExpressionCondition");
				if (value==null)
				{
					m_ExpressionCondition=null;
				}
				else
				{					
					this.SetElementName(value, "ExpressionCondition");
					m_ExpressionCondition = value;
				}
				this.NotifyPropertyChanged("ExpressionCondition");
			}
		}

		
		/// <summary>
		/// Gets the current valid element.
		/// Returns an empty string if no element is yet valid.
		/// </summary>	
		public string ChoiceSelectedElement
		{
			get {return this._validElement;}
		}

		public override string Namespace {get{return "http://www.zalrevel.com/Scenario";}}
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase(){
			return this;
		}
		
		/// <summary>Cartesian point location for automative positioning of widgets on a canvas. X and Y should contain Double values representing the top-left corner of the widget.</summary>
		public System.Windows.Point Location
		{
			get
			{
				return this.m_Location;
			}
			set
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Location", this.m_Location, value);
				this.m_Location = value;
				this.NotifyPropertyChanged("Location");
			}
		}
	} // end class     AnyConditionType
} // end of namespace Zalrevel.ScenarioFileLib
