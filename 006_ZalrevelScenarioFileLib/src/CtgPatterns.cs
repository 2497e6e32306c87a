using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
/// <summary>
/// This class represents a sequence of items: CtgPatterns
/// </summary>
[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence,XmlObjectBase.XmlElementType.Normal,"CtgPatterns","http://www.zalrevel.com/Scenario",true,false,false)]
	public partial class CtgPatterns : Zalrevel.ScenarioFile.XmlCommonBase  {
		protected Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgPatternType> m_PatternCol;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public CtgPatterns() {
			_elementName = "CtgPatterns";
			// Init builds the child collection, so every constructor has to call it before the
			// object is used.
			Init();
		}

		/// <summary>
		/// A constructor allowing the element name to be set to a specific value.
		/// </summary>
		/// <param name = "elementName">The value with which to set the name.</param>
		public CtgPatterns(string elementName) {
			_elementName = elementName;
			Init();
		}

		/// <summary>
		/// A method that initialises the contents of the class.
		/// </summary>
		protected override void Init() {
			// Every Init writes zero to the shared registration indicator, so constructing any of
			// these types resets it.
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			// The arguments give the child element name "Pattern" and a minimum of zero with -1 as
			// the upper bound, so an empty CtgPatterns is allowed and the count has no limit.
			m_PatternCol = new Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgPatternType>("Pattern","",0,-1,false);
		}

		/// <summary>
		/// A deep copy method that duplicates this instance.
		/// </summary>
		/// <returns>Returns a new instance that is a deep copy of this instance.</returns>
		public override object Clone() {
			// The clone keeps this instance's element name, so a copy made from an element renamed
			// through the string constructor serialises under the same name.
			CtgPatterns clone = new CtgPatterns(_elementName);
			// Each pattern is cloned on its own, so editing the copy never alters the original's
			// patterns.
			foreach(Zalrevel.ScenarioFileLib.CtgPatternType patterncol in m_PatternCol) {
				clone.m_PatternCol.Add((Zalrevel.ScenarioFileLib.CtgPatternType)patterncol.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Returns the target namespace of the class.
		/// </summary>
		protected override string TargetNamespace {
			get{ return "http://www.zalrevel.com/Scenario"; }
		}

		/// <summary>
		/// Gets the collection of elements held by the class, described by the xsd 
		/// element '{http://www.zalrevel.com/Scenario}Pattern'
		/// </summary>
		[ElementInfoSeqClsCol("Pattern","",XmlObjectBase.XmlElementType.Normal)]
		public Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgPatternType> PatternCol { get { return m_PatternCol; } }

		/// <summary>
		/// Returns the namespaces that contain XML elements that are permitted within this class.
		/// </summary>
		public override string Namespace {
			get{ return "http://www.zalrevel.com/Scenario"; }
		}
		/// <summary>
		/// Returns the XmlObjectBase for this class.
		/// </summary>
		/// <returns>The XmlObjectBase for this class.</returns>
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
		{ return this; }
	} // class CtgPatterns
	//------------------------------------------------------------------------
	/// <summary>
	/// This class represents a complex type called 'CtgPatternType'
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence,XmlObjectBase.XmlElementType.Normal,"CtgPatternType","http://www.zalrevel.com/Scenario",true,false,false)]
	public partial class CtgPatternType : Zalrevel.ScenarioFile.XmlCommonBase  {
		protected string m_Id;
		protected Enumerations.CtgPatternEnum m_Type;
		protected bool m_IsValidDescription;
		protected string m_Description;
		protected Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgPhase> m_PhaseCol;
		protected Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgParam> m_ParamCol;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public CtgPatternType() {
			_elementName = "CtgPatternType";
			Init();
		}

		/// <summary>
		/// A constructor allowing the element name to be set to a specific value.
		/// </summary>
		/// <param name = "elementName">The value with which to set the name.</param>
		public CtgPatternType(string elementName) {
			_elementName = elementName;
			Init();
		}

		/// <summary>
		/// A method that initialises the contents of the class.
		/// </summary>
		protected override void Init() {
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			m_Id = "";
			// FHR is the default type until one is set or loaded.
			m_Type = Enumerations.CtgPatternEnum.FHR;
			m_Description = "";
			m_IsValidDescription = false;
			// At least one Phase is required, unlike Param on this type, which may be empty.
			m_PhaseCol = new Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgPhase>("Phase","",1,-1,false);
			m_ParamCol = new Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgParam>("Param","",0,-1,false);
		}

		/// <summary>
		/// A deep copy method that duplicates this instance.
		/// </summary>
		/// <returns>Returns a new instance that is a deep copy of this instance.</returns>
		public override object Clone() {
			CtgPatternType clone = new CtgPatternType(_elementName);
			clone.m_Id = this.m_Id;
			clone.m_Type = this.m_Type;
			clone.m_Description = this.m_Description;
			// The validity flag is copied along with the text, so a clone without a description
			// still throws on read.
			clone.m_IsValidDescription = this.m_IsValidDescription;
			// Phases and params are cloned item by item, so the copy shares no child objects with
			// the original.
			foreach(Zalrevel.ScenarioFileLib.CtgPhase phasecol in m_PhaseCol) {
				clone.m_PhaseCol.Add((Zalrevel.ScenarioFileLib.CtgPhase)phasecol.Clone());
			}
			foreach(Zalrevel.ScenarioFileLib.CtgParam paramcol in m_ParamCol) {
				clone.m_ParamCol.Add((Zalrevel.ScenarioFileLib.CtgParam)paramcol.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Returns the target namespace of the class.
		/// </summary>
		protected override string TargetNamespace {
			get{ return "http://www.zalrevel.com/Scenario"; }
		}

		/// <summary>
		/// Gets or sets the attribute described by the xsd attribute
		/// '{}Id'
		/// </summary>
		[AttributeInfoPrimitive("Id", "",LiquidTechnologies.Runtime.Conversions.ConversionType.String,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
		public string Id {
			get { return m_Id; }
			set {
				// The undo record is taken before whitespace handling, so it holds the raw
				// incoming value rather than the stored one.
				UndoManagerAccess.UndoManager.OnChanged(this,"Id",m_Id,value);
				value = WhitespaceUtils.Preserve( value );
				m_Id = value;
				NotifyPropertyChanged("Id");
			}
		}
		/// <summary>
		/// Gets or sets the attribute described by the xsd attribute
		/// '{}Type'
		/// </summary>
		[AttributeInfoEnum("Type", "",typeof(Enumerations), "CtgPatternEnumFromString", "CtgPatternEnumToString",null)]
		public Enumerations.CtgPatternEnum Type {
			get { return m_Type; }
			set {
				UndoManagerAccess.UndoManager.OnChanged(this,"Type",m_Type,value);
				m_Type = value;
				NotifyPropertyChanged("Type");
			}
		}
		/// <summary>
		/// Gets or sets the attribute described by the xsd attribute
		/// '{}Description'
		/// </summary>
		[AttributeInfoPrimitive("Description", "","IsValidDescription", LiquidTechnologies.Runtime.Conversions.ConversionType.String,null,WhitespaceUtils.WhitespaceRule.Preserve,"",-1,-1,"","","","",-1,-1,-1,null)]
		public string Description {
			// Reading Description while IsValidDescription is false throws instead of returning
			// the stored empty string, so callers must check IsValidDescription first; the flag
			// marks whether the optional attribute is present.
			get { if (m_IsValidDescription) return m_Description; throw new LtInvalidStateException("The Property Description is not valid. Set DescriptionValid = true"); }
			set {
				// The undo record is taken before the validity flag is set, so the record holds
				// the old text but not the old flag state.
				UndoManagerAccess.UndoManager.OnChanged(this,"Description",m_Description,value);
				value = WhitespaceUtils.Preserve( value );
				// Assigning any value, including an empty string, marks the optional attribute as
				// present, so it is written out even when empty.
				m_IsValidDescription = true;
				m_Description = value;
				NotifyPropertyChanged("Description");
			}
		}
		public bool IsValidDescription { 
			get { return m_IsValidDescription; }
			set {
				// Only a real change of the flag clears the text; setting it to true leaves the
				// description empty, and setting it false discards the old text. This path records
				// no undo step and raises no change notification.
				if (value != m_IsValidDescription) {
					m_Description = "";
					m_IsValidDescription = value;
				}
			}
		}

		/// <summary>
		/// Gets the collection of elements held by the class, described by the xsd 
		/// element '{http://www.zalrevel.com/Scenario}Phase'
		/// </summary>
		[ElementInfoSeqClsCol("Phase","",XmlObjectBase.XmlElementType.Normal)]
		public Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgPhase> PhaseCol { get { return m_PhaseCol; } }

		/// <summary>
		/// Gets the collection of elements held by the class, described by the xsd 
		/// element '{http://www.zalrevel.com/Scenario}Param'
		/// </summary>
		[ElementInfoSeqClsCol("Param","",XmlObjectBase.XmlElementType.Normal)]
		public Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgParam> ParamCol { get { return m_ParamCol; } }

		/// <summary>
		/// Returns the namespaces that contain XML elements that are permitted within this class.
		/// </summary>
		public override string Namespace {
			get{ return "http://www.zalrevel.com/Scenario"; }
		}
		/// <summary>
		/// Returns the XmlObjectBase for this class.
		/// </summary>
		/// <returns>The XmlObjectBase for this class.</returns>
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
		{ return this; }
	} // class CtgPatternType
	//------------------------------------------------------------------------
	/// <summary>
	/// This class represents a sequence of items: CtgPhase
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Sequence,XmlObjectBase.XmlElementType.Normal,"CtgPhase","http://www.zalrevel.com/Scenario",true,false,false)]
	public partial class CtgPhase : Zalrevel.ScenarioFile.XmlCommonBase  {
		protected int m_MinDuration;
		protected int m_MaxDuration;
		protected Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgParam> m_ParamCol;

		/// <summary>
		/// The default constructor.
		/// </summary>
		public CtgPhase() {
			_elementName = "CtgPhase";
			Init();
		}

		/// <summary>
		/// A constructor allowing the element name to be set to a specific value.
		/// </summary>
		/// <param name = "elementName">The value with which to set the name.</param>
		public CtgPhase(string elementName) {
			_elementName = elementName;
			Init();
		}

		/// <summary>
		/// A method that initialises the contents of the class.
		/// </summary>
		protected override void Init() {
			Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
			// Both durations default to zero, and the setters do not check that MinDuration stays
			// at or below MaxDuration.
			m_MinDuration = 0;
			m_MaxDuration = 0;
			// Each phase requires at least one Param, while a pattern's own Param list starts at a
			// minimum of zero.
			m_ParamCol = new Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgParam>("Param","",1,-1,false);
		}

		/// <summary>
		/// A deep copy method that duplicates this instance.
		/// </summary>
		/// <returns>Returns a new instance that is a deep copy of this instance.</returns>
		public override object Clone() {
			CtgPhase clone = new CtgPhase(_elementName);
			// Durations are value types and are copied directly. Only the Param collection needs
			// per-item cloning.
			clone.m_MinDuration = this.m_MinDuration;
			clone.m_MaxDuration = this.m_MaxDuration;
			foreach(Zalrevel.ScenarioFileLib.CtgParam paramcol in m_ParamCol) {
				clone.m_ParamCol.Add((Zalrevel.ScenarioFileLib.CtgParam)paramcol.Clone());
			}
			return clone;
		}

		/// <summary>
		/// Returns the target namespace of the class.
		/// </summary>
		protected override string TargetNamespace {
			get{ return "http://www.zalrevel.com/Scenario"; }
		}

		/// <summary>
		/// Gets or sets the attribute described by the xsd attribute
		/// '{}MinDuration'
		/// </summary>
		[AttributeInfoPrimitive("MinDuration", "",LiquidTechnologies.Runtime.Conversions.ConversionType.Int,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,null)]
		public int MinDuration {
			get { return m_MinDuration; }
			set {
				// The change is recorded for undo before the new value is stored, so the old value
				// is still available for the record.
				UndoManagerAccess.UndoManager.OnChanged(this,"MinDuration",m_MinDuration,value);
				m_MinDuration = value;
				NotifyPropertyChanged("MinDuration");
			}
		}
		/// <summary>
		/// Gets or sets the attribute described by the xsd attribute
		/// '{}MaxDuration'
		/// </summary>
		[AttributeInfoPrimitive("MaxDuration", "",LiquidTechnologies.Runtime.Conversions.ConversionType.Int,null,WhitespaceUtils.WhitespaceRule.Collapse,"",-1,-1,"","","","",-1,-1,-1,null)]
		public int MaxDuration {
			get { return m_MaxDuration; }
			set {
				UndoManagerAccess.UndoManager.OnChanged(this,"MaxDuration",m_MaxDuration,value);
				m_MaxDuration = value;
				NotifyPropertyChanged("MaxDuration");
			}
		}

		/// <summary>
		/// Gets the collection of elements held by the class, described by the xsd 
		/// element '{http://www.zalrevel.com/Scenario}Param'
		/// </summary>
		[ElementInfoSeqClsCol("Param","",XmlObjectBase.XmlElementType.Normal)]
		public Zalrevel.ScenarioFile.XmlObjectCollection<Zalrevel.ScenarioFileLib.CtgParam> ParamCol { get { return m_ParamCol; } }

		/// <summary>
		/// Returns the namespaces that contain XML elements that are permitted within this class.
		/// </summary>
		public override string Namespace {
			get{ return "http://www.zalrevel.com/Scenario"; }
		}
		/// <summary>
		/// Returns the XmlObjectBase for this class.
		/// </summary>
		/// <returns>The XmlObjectBase for this class.</returns>
		public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
		{ return this; }
	} // class CtgPhase
}
