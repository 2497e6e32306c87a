namespace Zalrevel.ScenarioFileLib
{
	using System.Windows;
	using LiquidTechnologies.Runtime;
	using Zalrevel.ScenarioFile;


	/// <summary>
	/// Models an "and" condition built from two mandatory terms, LeftTerm and RightTerm, each an
	/// AnyConditionType holder. Description and Response are optional and stay null until they are
	/// set.
	/// </summary>
	[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.None,XmlObjectBase.XmlElementType.None,@"AndConditionType",@"http://www.zalrevel.com/Scenario",true,true,false)]	// class
	public class AndConditionType : XmlCommonBase, IConditionType, LiquidTechnologies.Runtime.XmlObjectInterface
	{

		// ===================== CONSTRUCTOR ===========================

		public AndConditionType()
		{
			// The element name is the tag this object is written under. The parameterless form
			// uses the type name, while a parent passes the name of the slot that holds it.
			this._elementName = "AndConditionType";
			Init(); //initialise defaults
		}

		public AndConditionType(
			string 				elementName
		)
		{
			this._elementName = elementName;
			Init(); //initialise defaults
		}

		#region Variables to hold simple element values

		protected Enumerations.TransitionEnum m_Transition;
		protected bool m_IsValidTransition;
		protected bool m_IsValidNextExecutionElementStorageId;
		protected uint m_NextExecutionElementStorageId;
		protected TranslatableStringType m_Description;
		protected ResponseGroupType m_Response;
		protected AnyConditionType m_LeftTerm;
		protected AnyConditionType m_RightTerm;

		#endregion Variables to hold simple element values


		/// <summary>
		/// Resets every field to the schema defaults. Both constructors call this, so a new object
		/// is never left with null terms.
		/// </summary>
		protected override void Init()
		{
			// Clears the runtime registration indicator before the defaults are applied, as every
			// class in this library does in Init.
			Registration.iRegistrationIndicator=0;

			// initialise enumerations
			m_Transition=Enumerations.TransitionEnum.NONE;
			// Transition starts out valid at NONE, so reading it on a fresh object returns NONE
			// rather than throwing.
			this.m_IsValidTransition=true;

			// The storage id default is parsed from the schema default "0" with collapse
			// whitespace handling, so a fresh object reads back as 0.
			this.m_NextExecutionElementStorageId=Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);
			// initialise member variables for this class
			this.m_IsValidNextExecutionElementStorageId=true;
			m_Description=null;
			m_Response=null;

			// The two terms are created empty and given their slot names, which keeps the
			// mandatory LeftTerm and RightTerm from being null from the start. Each term still has
			// no condition chosen until one of its properties is set.
			m_LeftTerm=new AnyConditionType("LeftTerm");
			m_RightTerm=new AnyConditionType("RightTerm");

		}

		/// <summary>
		/// Makes a deep copy: value fields are copied and each child object is cloned, so editing
		/// the copy never changes this object's subtree. The copy keeps the same element name.
		/// </summary>
		public override object Clone()
		{
			AndConditionType clone=new AndConditionType(this._elementName);
			
			#region Copy all simple element values
			clone.m_Transition=m_Transition;
			clone.m_IsValidTransition=m_IsValidTransition;
			clone.m_NextExecutionElementStorageId=m_NextExecutionElementStorageId;
			clone.m_IsValidNextExecutionElementStorageId=m_IsValidNextExecutionElementStorageId;
			#endregion Copy all simple element values

			#region Copy all complex element values
			clone.m_Description=null;
			if (this.m_Description!=null)
			{
				clone.m_Description=(TranslatableStringType) this.m_Description.Clone();
			}

			clone.m_Response=null;
			if (this.m_Response!=null)
			{
				clone.m_Response=(ResponseGroupType) this.m_Response.Clone();
			}

			// The terms are normally non-null, but they are still checked because a subclass or
			// the loader could leave them unset.
			clone.m_LeftTerm=null;
			if (this.m_LeftTerm!=null)
			{
				clone.m_LeftTerm=(AnyConditionType) this.m_LeftTerm.Clone();
			}

			clone.m_RightTerm=null;
			if (this.m_RightTerm!=null)
			{
				clone.m_RightTerm=(AnyConditionType) this.m_RightTerm.Clone();
			}

			#endregion Copy all complex element values
			return clone;
		}

		// ===================== PUBLIC PROPERTIES ========================
		
		protected override string TargetNamespace
		{
			get{return "http://www.zalrevel.com/Scenario";}
		}

          /// <summary>
          /// Gets/sets the value of the Transition attribute.
          /// </summary>
          /// Note, the default value for XML Enumeration TransitionEnum is NONE
		[AttributeInfoEnumAttribute(@"Transition", @"", @"IsValidTransition",typeof(Enumerations),"TransitionEnumFromString","TransitionEnumToString", "NONE")]
		public Enumerations.TransitionEnum Transition
		{
			// Reading Transition after IsValidTransition has been set to false throws
			// LtInvalidStateException instead of returning a stale value.
			get
			{
				if(!this.m_IsValidTransition) 
					throw new LtInvalidStateException("The Property Transition is not valid. " + 
						  												"Set TransitionValid = true");
				return (m_Transition);
			}
			set
			{		
				// The undo record is taken before the field changes, so it captures the old value.
				// Assigning the property also makes the attribute valid again.
				UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value );
				m_Transition = value;
				m_IsValidTransition=true;
				this.NotifyPropertyChanged( "Transition" );
			}
		}

		public bool IsValidTransition
		{
			get{return m_IsValidTransition;}
			set
			{
				// Toggling validity resets the value to NONE in both directions, so re-enabling
				// the attribute never brings back an earlier value. Setting the same flag again
				// changes nothing.
				if (value!=this.m_IsValidTransition)
				{
					this.m_Transition=Enumerations.TransitionEnum.NONE;				
					this.m_IsValidTransition=value;
				}
			}
		}
     
        [AttributeInfoPrimitiveAttribute(@"NextExecutionElementStorageId",@"",@"IsValidNextExecutionElementStorageId",Conversions.ConversionType.ui4,null,WhitespaceUtils.WhitespaceRule.Collapse,@"",-1,-1,@"",@"",@"",@"",-1,-1,-1,@"0")]
		public uint NextExecutionElementStorageId
		{
			get
			{
				if(!this.m_IsValidNextExecutionElementStorageId) 
					throw new LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. " + 
						  												"Set NextExecutionElementStorageIdValid = true");
				return (this.m_NextExecutionElementStorageId);
			}
			// The setter writes the value and marks it valid, which undoes any earlier
			// IsValidNextExecutionElementStorageId = false. Listeners are notified only after the
			// field holds the new value.
			set
			{		
				UndoManagerAccess.UndoManager.OnChanged(this , "NextExecutionElementStorageId",  this.m_NextExecutionElementStorageId , value);
				this.m_IsValidNextExecutionElementStorageId=true;
				this.m_NextExecutionElementStorageId = value;
				this.NotifyPropertyChanged( "NextExecutionElementStorageId" );
			}
		}

		public bool IsValidNextExecutionElementStorageId
		{
			get{return this.m_IsValidNextExecutionElementStorageId;}
			set
			{
				// When validity is switched either way, the id goes back to 0.
				if (value!=this.m_IsValidNextExecutionElementStorageId)
				{
					this.m_NextExecutionElementStorageId=Conversions.ui4FromString("0",WhitespaceUtils.WhitespaceRule.Collapse);				
					this.m_IsValidNextExecutionElementStorageId=value;
				}
			}
		}
		/// <summary>
		/// Gets/sets the value of the Description element.
		/// Setting element to null if it is mandatory will mean that 
		/// validation will fail with LtValidationException.
		/// </summary>

		[ElementInfoSeqClsOptAttribute(@"Description",@"",XmlObjectBase.XmlElementType.None,typeof(TranslatableStringType))]	// class
		public TranslatableStringType Description
		{
			get {return m_Description;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value );
				if(value==null)
				{
					m_Description=null;
				}
				else
				{					
					// Renames the child to the Description slot so that it is written under that
					// tag, whatever name it was created with.
					this.SetElementName(value, "Description");
					m_Description = value;
				}
				this.NotifyPropertyChanged("Description");
			}
		}

		/// <summary>
		/// Gets/sets the value of the Response element.
		/// Setting element to null if it is mandatory will mean that 
		/// validation will fail with LtValidationException.
		/// </summary>

		[ElementInfoSeqClsOptAttribute(@"Response",@"",XmlObjectBase.XmlElementType.None,typeof(ResponseGroupType))]	// class
		public ResponseGroupType Response
		{
			get {return m_Response;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value );
				if(value==null)
				{
					m_Response=null;
				}
				else
				{					
					this.SetElementName(value, "Response");
					m_Response = value;
				}
				this.NotifyPropertyChanged("Response");
			}
		}

		/// <summary>
		/// Gets/sets the value of the LeftTerm element.
		/// Setting element to null if it is mandatory will mean that 
		/// validation will fail with LtValidationException.
		/// </summary>

		[ElementInfoSeqClsMndAttribute(@"LeftTerm",@"",XmlObjectBase.XmlElementType.None,typeof(AnyConditionType),false)]	// class
		public AnyConditionType LeftTerm
		{
			get {return m_LeftTerm;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "LeftTerm", m_LeftTerm, value );
				// LeftTerm is mandatory, so null is rejected here. The undo record has already
				// been taken at this point, even though the assignment throws.
				base.Throw_IfPropertyIsNull(value, "LeftTerm");	// check not null for mandatory element

				if(value!=null)
				{
					// Renames the incoming holder to LeftTerm. A holder moved over from RightTerm
					// takes the new tag.
					this.SetElementName(value, "LeftTerm");
				}
				m_LeftTerm = value;
				this.NotifyPropertyChanged("LeftTerm");
			}
		}

		/// <summary>
		/// Gets/sets the value of the RightTerm element.
		/// Setting element to null if it is mandatory will mean that 
		/// validation will fail with LtValidationException.
		/// </summary>

		[ElementInfoSeqClsMndAttribute(@"RightTerm",@"",XmlObjectBase.XmlElementType.None,typeof(AnyConditionType),false)]	// class
		public AnyConditionType RightTerm
		{
			get {return m_RightTerm;} 
			
			set 
			{
				UndoManagerAccess.UndoManager.OnChanged(this, "RightTerm", m_RightTerm, value );
				// Has the same mandatory rule as LeftTerm: a null value throws after the undo
				// record has been taken.
				base.Throw_IfPropertyIsNull(value, "RightTerm");	// check not null for mandatory element

				if(value!=null)
				{
					this.SetElementName(value, "RightTerm");
				}
				m_RightTerm = value;
				this.NotifyPropertyChanged("RightTerm");
			}
		}

		public override string Namespace {get{return "http://www.zalrevel.com/Scenario";}}
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase(){
			return this;
		}
		
	} // end class     AndConditionType
} // end of namespace Zalrevel.ScenarioFileLib
