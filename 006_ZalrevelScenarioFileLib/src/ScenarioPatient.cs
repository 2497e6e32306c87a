/*
 * Holds one patient element of a scenario XML document as a bindable object: six optional boolean
 * attributes about the learner brief, then a sequence of child elements for name, age, weight,
 * height and their units, sex, an optional picture file, an optional learner brief and two
 * optional flags. Each property setter first reports the old and new value to the shared undo
 * manager, then stores the value and raises a property-changed notification, so edits can be
 * undone and observed. Each optional value is paired with an IsValid flag: its getter throws
 * LtInvalidStateException while the flag is false, setting the value turns the flag on, and
 * changing the flag resets the value to its schema default. Both constructors run Init for the
 * defaults, and Clone builds a fresh instance and then copies every field over it.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
	/// <summary>
	/// The element name "ScenarioPatient" and the namespace given here are repeated in the default
	/// constructor, TargetNamespace and Namespace, so a rename must change all of them together.
	/// </summary>
	[XmlObjectInfo(XmlObjectBase.XmlElementGroupType.None, XmlObjectBase.XmlElementType.None, "ScenarioPatient", "http://www.zalrevel.com/Scenario", true, false, false)]
	public  class ScenarioPatient: Zalrevel.ScenarioFile.XmlCommonBase
	{

		// Constructor
		public ScenarioPatient() : base()
		{
			// The parameterless form always uses "ScenarioPatient" as the element name.
			base._elementName = "ScenarioPatient";
			this.Init();
		}

		// Constructor
		public ScenarioPatient( string elementName) : base()
		{
			// The name is stored as given, with no check for null or empty; Clone passes its own
			// _elementName here so the copy keeps the source's name.
			base._elementName = elementName;
			this.Init();
		}

		// Init method, called by all constructors
		protected override void Init()
		{
		// Writes 0 into a static field on Registration, so every construction, including each
		// Clone, overwrites that one process-wide value.
		Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;

// Each LearnerBrief visibility attribute starts as true and already marked valid, so a fresh
// object reads true from all six without any setter being called; the "true" string matches the
// default listed in each attribute's metadata.
m_ShowNameInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowNameInLearnerBrief = true;

m_ShowAgeInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowAgeInLearnerBrief = true;

m_ShowWeightInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowWeightInLearnerBrief = true;

m_ShowHeightInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowHeightInLearnerBrief = true;

m_ShowSexInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowSexInLearnerBrief = true;

m_ShowPictureInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowPictureInLearnerBrief = true;
// Mandatory elements have no valid flag, so these defaults can be read at once: empty name, zero
// age, weight and height, units YEAR, KG and CM, and sex MALE.
m_Name = "";
m_Age = 0;
m_AgeUnit= Enumerations.AgeUnitEnum.YEAR;
m_Weight = 0;
m_WeightUnit= Enumerations.WeightUnitEnum.KG;
m_Height = 0;
m_HeightUnit= Enumerations.HeightUnitEnum.CM;
m_Sex= Enumerations.SexEnum.MALE;
// PictureFile starts empty and invalid, so reading it before a value is set throws.
m_PictureFile = "";
m_IsValidPictureFile = false;
// A null LearnerBrief stands for the optional element being absent; it has no separate flag.
m_LearnerBrief = null;
// ShowAtStart and AvailableAtSimulation default to false but, unlike the six attributes, start
// invalid, so their getters throw until a value is set or the flag is turned on.
m_ShowAtStart= Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowAtStart = false;

m_AvailableAtSimulation= Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidAvailableAtSimulation = false;
		}

		// Copy all the values from an existing object into this one
		public override object Clone()
		{
			// The new instance runs Init first, so each assignment below overwrites a default; a
			// field added to the class must also be copied here or the clone silently keeps its
			// Init value.
			ScenarioPatient theClone = new ScenarioPatient(this._elementName);

			// Copy the attribute(s)

			theClone.m_ShowNameInLearnerBrief = this.m_ShowNameInLearnerBrief;
			theClone.m_IsValidShowNameInLearnerBrief = this.m_IsValidShowNameInLearnerBrief;

			theClone.m_ShowAgeInLearnerBrief = this.m_ShowAgeInLearnerBrief;
			theClone.m_IsValidShowAgeInLearnerBrief = this.m_IsValidShowAgeInLearnerBrief;

			theClone.m_ShowWeightInLearnerBrief = this.m_ShowWeightInLearnerBrief;
			theClone.m_IsValidShowWeightInLearnerBrief = this.m_IsValidShowWeightInLearnerBrief;

			theClone.m_ShowHeightInLearnerBrief = this.m_ShowHeightInLearnerBrief;
			theClone.m_IsValidShowHeightInLearnerBrief = this.m_IsValidShowHeightInLearnerBrief;

			theClone.m_ShowSexInLearnerBrief = this.m_ShowSexInLearnerBrief;
			theClone.m_IsValidShowSexInLearnerBrief = this.m_IsValidShowSexInLearnerBrief;

			theClone.m_ShowPictureInLearnerBrief = this.m_ShowPictureInLearnerBrief;
			theClone.m_IsValidShowPictureInLearnerBrief = this.m_IsValidShowPictureInLearnerBrief;
            // Clone all the element field(s)
            theClone.m_Name = this.m_Name;
            theClone.m_Age = this.m_Age;
            theClone.m_AgeUnit = this.m_AgeUnit;
            theClone.m_Weight = this.m_Weight;
            theClone.m_WeightUnit = this.m_WeightUnit;
            theClone.m_Height = this.m_Height;
            theClone.m_HeightUnit = this.m_HeightUnit;
            theClone.m_Sex = this.m_Sex;
            theClone.m_PictureFile = this.m_PictureFile;
            theClone.m_IsValidPictureFile = this.m_IsValidPictureFile;
            // LearnerBrief is the only reference-typed child, so it is cloned rather than shared,
            // keeping edits on the copy away from the source; a null source leaves the clone's
            // field null.
            theClone.m_LearnerBrief = null;
            if (m_LearnerBrief != null)
            	theClone.m_LearnerBrief = (TranslatableStringType)this.m_LearnerBrief.Clone();      
            // The last two optional flags are copied with their valid flags, so an absent value
            // stays absent in the copy.
            theClone.m_ShowAtStart = this.m_ShowAtStart;
            theClone.m_IsValidShowAtStart = this.m_IsValidShowAtStart;
            theClone.m_AvailableAtSimulation = this.m_AvailableAtSimulation;
            theClone.m_IsValidAvailableAtSimulation = this.m_IsValidAvailableAtSimulation;
			return theClone;
		}

		// Target namespace
		protected override string TargetNamespace
		{
			// Must match the string returned by Namespace further down.
			get { return "http://www.zalrevel.com/Scenario"; }
		}

		// Attribute: ShowNameInLearnerBrief (bool)
		[AttributeInfoPrimitive("ShowNameInLearnerBrief", "", "IsValidShowNameInLearnerBrief", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1,"true")]			
		public bool ShowNameInLearnerBrief
		{
			// Reading while the flag is false throws, so code that may meet an object whose
			// attribute was switched off should test IsValidShowNameInLearnerBrief first.
			get
			{
				if (!this.IsValidShowNameInLearnerBrief) 
					throw new LtInvalidStateException("The Property ShowNameInLearnerBrief is not valid. Set ShowNameInLearnerBriefValid = true");
				return this.m_ShowNameInLearnerBrief;
			}
			// The order matters: the undo manager receives the old field value before it is
			// overwritten, the flag is set so the next read succeeds, and listeners are told last
			// so they see the new value; for example, setting false over true records (true,
			// false) and then the getter returns false.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowNameInLearnerBrief", this.m_ShowNameInLearnerBrief, value);
				this.m_IsValidShowNameInLearnerBrief = true;
				this.m_ShowNameInLearnerBrief = value;
				this.NotifyPropertyChanged("ShowNameInLearnerBrief");
			}
		}
		public bool IsValidShowNameInLearnerBrief
		{
			get	{ return this.m_IsValidShowNameInLearnerBrief;	}
			// Only a real change of the flag acts, and turning it either on or off resets the
			// stored value to the default true; so a false value switched off and on again reads
			// true. This path neither records undo nor raises a notification.
			set	
			{ 
				if (value != this.m_IsValidShowNameInLearnerBrief) 
				{
					this.m_ShowNameInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowNameInLearnerBrief = value;
				}
			}
		}

		// Attribute: ShowAgeInLearnerBrief (bool)
		[AttributeInfoPrimitive("ShowAgeInLearnerBrief", "", "IsValidShowAgeInLearnerBrief", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1,"true")]			
		public bool ShowAgeInLearnerBrief
		{
			// Same value-and-flag pattern as ShowNameInLearnerBrief, with a default of true.
			get
			{
				if (!this.IsValidShowAgeInLearnerBrief) 
					throw new LtInvalidStateException("The Property ShowAgeInLearnerBrief is not valid. Set ShowAgeInLearnerBriefValid = true");
				return this.m_ShowAgeInLearnerBrief;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowAgeInLearnerBrief", this.m_ShowAgeInLearnerBrief, value);
				this.m_IsValidShowAgeInLearnerBrief = true;
				this.m_ShowAgeInLearnerBrief = value;
				this.NotifyPropertyChanged("ShowAgeInLearnerBrief");
			}
		}
		public bool IsValidShowAgeInLearnerBrief
		{
			get	{ return this.m_IsValidShowAgeInLearnerBrief;	}
			// Changing the flag restores the default true and bypasses the undo manager and
			// notification.
			set	
			{ 
				if (value != this.m_IsValidShowAgeInLearnerBrief) 
				{
					this.m_ShowAgeInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowAgeInLearnerBrief = value;
				}
			}
		}

		// Attribute: ShowWeightInLearnerBrief (bool)
		[AttributeInfoPrimitive("ShowWeightInLearnerBrief", "", "IsValidShowWeightInLearnerBrief", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1,"true")]			
		public bool ShowWeightInLearnerBrief
		{
			// Same pattern again for the weight attribute; the getter throws only while its flag
			// is false.
			get
			{
				if (!this.IsValidShowWeightInLearnerBrief) 
					throw new LtInvalidStateException("The Property ShowWeightInLearnerBrief is not valid. Set ShowWeightInLearnerBriefValid = true");
				return this.m_ShowWeightInLearnerBrief;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowWeightInLearnerBrief", this.m_ShowWeightInLearnerBrief, value);
				this.m_IsValidShowWeightInLearnerBrief = true;
				this.m_ShowWeightInLearnerBrief = value;
				this.NotifyPropertyChanged("ShowWeightInLearnerBrief");
			}
		}
		public bool IsValidShowWeightInLearnerBrief
		{
			get	{ return this.m_IsValidShowWeightInLearnerBrief;	}
			// As with the other attributes, switching the flag resets the value to true.
			set	
			{ 
				if (value != this.m_IsValidShowWeightInLearnerBrief) 
				{
					this.m_ShowWeightInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowWeightInLearnerBrief = value;
				}
			}
		}

		// Attribute: ShowHeightInLearnerBrief (bool)
		[AttributeInfoPrimitive("ShowHeightInLearnerBrief", "", "IsValidShowHeightInLearnerBrief", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1,"true")]			
		public bool ShowHeightInLearnerBrief
		{
			// Same pattern for the height attribute, default true.
			get
			{
				if (!this.IsValidShowHeightInLearnerBrief) 
					throw new LtInvalidStateException("The Property ShowHeightInLearnerBrief is not valid. Set ShowHeightInLearnerBriefValid = true");
				return this.m_ShowHeightInLearnerBrief;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowHeightInLearnerBrief", this.m_ShowHeightInLearnerBrief, value);
				this.m_IsValidShowHeightInLearnerBrief = true;
				this.m_ShowHeightInLearnerBrief = value;
				this.NotifyPropertyChanged("ShowHeightInLearnerBrief");
			}
		}
		public bool IsValidShowHeightInLearnerBrief
		{
			get	{ return this.m_IsValidShowHeightInLearnerBrief;	}
			// The reset uses the same "true" default as Init.
			set	
			{ 
				if (value != this.m_IsValidShowHeightInLearnerBrief) 
				{
					this.m_ShowHeightInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowHeightInLearnerBrief = value;
				}
			}
		}

		// Attribute: ShowSexInLearnerBrief (bool)
		[AttributeInfoPrimitive("ShowSexInLearnerBrief", "", "IsValidShowSexInLearnerBrief", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1,"true")]			
		public bool ShowSexInLearnerBrief
		{
			// Same pattern for the sex attribute, default true.
			get
			{
				if (!this.IsValidShowSexInLearnerBrief) 
					throw new LtInvalidStateException("The Property ShowSexInLearnerBrief is not valid. Set ShowSexInLearnerBriefValid = true");
				return this.m_ShowSexInLearnerBrief;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowSexInLearnerBrief", this.m_ShowSexInLearnerBrief, value);
				this.m_IsValidShowSexInLearnerBrief = true;
				this.m_ShowSexInLearnerBrief = value;
				this.NotifyPropertyChanged("ShowSexInLearnerBrief");
			}
		}
		public bool IsValidShowSexInLearnerBrief
		{
			get	{ return this.m_IsValidShowSexInLearnerBrief;	}
			// Switching the flag resets the value to true without undo or notification.
			set	
			{ 
				if (value != this.m_IsValidShowSexInLearnerBrief) 
				{
					this.m_ShowSexInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowSexInLearnerBrief = value;
				}
			}
		}

		// Attribute: ShowPictureInLearnerBrief (bool)
		[AttributeInfoPrimitive("ShowPictureInLearnerBrief", "", "IsValidShowPictureInLearnerBrief", Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1,"true")]			
		public bool ShowPictureInLearnerBrief
		{
			// Same pattern for the picture attribute; it is separate from the PictureFile element,
			// whose own flag tracks whether a file name is present.
			get
			{
				if (!this.IsValidShowPictureInLearnerBrief) 
					throw new LtInvalidStateException("The Property ShowPictureInLearnerBrief is not valid. Set ShowPictureInLearnerBriefValid = true");
				return this.m_ShowPictureInLearnerBrief;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowPictureInLearnerBrief", this.m_ShowPictureInLearnerBrief, value);
				this.m_IsValidShowPictureInLearnerBrief = true;
				this.m_ShowPictureInLearnerBrief = value;
				this.NotifyPropertyChanged("ShowPictureInLearnerBrief");
			}
		}
		public bool IsValidShowPictureInLearnerBrief
		{
			get	{ return this.m_IsValidShowPictureInLearnerBrief;	}
			// Resets to true on any change of the flag.
			set	
			{ 
				if (value != this.m_IsValidShowPictureInLearnerBrief) 
				{
					this.m_ShowPictureInLearnerBrief= Conversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowPictureInLearnerBrief = value;
				}
			}
		}


		// Element: Name
		[ElementInfoSeqPrimMnd("Name", "", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]			
		public string Name
		{
			// Name is mandatory and has no flag, so reading never throws; it returns the empty
			// string from Init until set.
			get
			{
				return this.m_Name;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "Name", this.m_Name, value);
				// Preserve runs after the undo registration, so the undo record holds the value as
				// passed while the field holds the result of Preserve.
				value = WhitespaceUtils.Preserve(value);
			this.m_Name = value;
				this.NotifyPropertyChanged("Name");
			}
		}

		// Element: Age
		[ElementInfoSeqPrimMnd("Age", "", null, Conversions.ConversionType.type_int, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]			
		public int Age
		{
			get
			{
				return this.m_Age;
			}
			// No range check is made, so zero and negative ages are stored as given.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "Age", this.m_Age, value);
				this.m_Age = value;
				this.NotifyPropertyChanged("Age");
			}
		}

		// Element: AgeUnit
		[ElementInfoSeqEnumMnd("AgeUnit", "", null, typeof(Zalrevel.ScenarioFileLib.Enumerations), "AgeUnitEnumFromString", "AgeUnitEnumToString", null)]			
		public Enumerations.AgeUnitEnum AgeUnit
		{
			get
			{
				return this.m_AgeUnit;
			}
			// Changing the unit leaves Age unchanged; no conversion happens between units.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "AgeUnit", this.m_AgeUnit, value);
				this.m_AgeUnit = value;
				this.NotifyPropertyChanged("AgeUnit");
			}
		}

		// Element: Weight
		[ElementInfoSeqPrimMnd("Weight", "", null, Conversions.ConversionType.type_double, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]			
		public double Weight
		{
			get
			{
				return this.m_Weight;
			}
			// Weight is a double and is stored without a range check; it is read together with
			// WeightUnit.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "Weight", this.m_Weight, value);
				this.m_Weight = value;
				this.NotifyPropertyChanged("Weight");
			}
		}

		// Element: WeightUnit
		[ElementInfoSeqEnumMnd("WeightUnit", "", null, typeof(Zalrevel.ScenarioFileLib.Enumerations), "WeightUnitEnumFromString", "WeightUnitEnumToString", null)]			
		public Enumerations.WeightUnitEnum WeightUnit
		{
			get
			{
				return this.m_WeightUnit;
			}
			// As with AgeUnit, switching the unit does not rescale Weight.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "WeightUnit", this.m_WeightUnit, value);
				this.m_WeightUnit = value;
				this.NotifyPropertyChanged("WeightUnit");
			}
		}

		// Element: Height
		[ElementInfoSeqPrimMnd("Height", "", null, Conversions.ConversionType.type_double, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]			
		public double Height
		{
			get
			{
				return this.m_Height;
			}
			// Height is stored as given and is read together with HeightUnit.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "Height", this.m_Height, value);
				this.m_Height = value;
				this.NotifyPropertyChanged("Height");
			}
		}

		// Element: HeightUnit
		[ElementInfoSeqEnumMnd("HeightUnit", "", null, typeof(Zalrevel.ScenarioFileLib.Enumerations), "HeightUnitEnumFromString", "HeightUnitEnumToString", null)]			
		public Enumerations.HeightUnitEnum HeightUnit
		{
			get
			{
				return this.m_HeightUnit;
			}
			// Switching the unit does not rescale Height.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "HeightUnit", this.m_HeightUnit, value);
				this.m_HeightUnit = value;
				this.NotifyPropertyChanged("HeightUnit");
			}
		}

		// Element: Sex
		[ElementInfoSeqEnumMnd("Sex", "", null, typeof(Zalrevel.ScenarioFileLib.Enumerations), "SexEnumFromString", "SexEnumToString", null)]			
		public Enumerations.SexEnum Sex
		{
			get
			{
				return this.m_Sex;
			}
			// Sex has no valid flag, so MALE from Init is returned until another value is set.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "Sex", this.m_Sex, value);
				this.m_Sex = value;
				this.NotifyPropertyChanged("Sex");
			}
		}

		// Element: PictureFile
		[ElementInfoSeqPrimOpt("PictureFile", "", "IsValidPictureFile", null, Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]			
		public string PictureFile
		{
			// Unlike Name, this element is optional: the getter throws while IsValidPictureFile is
			// false.
			get
			{
				if (!this.IsValidPictureFile) 
					throw new LtInvalidStateException("The Property PictureFile is not valid. Set PictureFileValid = true");
				return this.m_PictureFile;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "PictureFile", this.m_PictureFile, value);
				// Setting any value, including the empty string, marks the element as present.
				value = WhitespaceUtils.Preserve(value);
			this.m_IsValidPictureFile = true;
			this.m_PictureFile = value;
				this.NotifyPropertyChanged("PictureFile");
			}
		}
		public bool IsValidPictureFile
		{
			get	{ return this.m_IsValidPictureFile;	}
			set	
			{ 
				// Turning the flag either way clears the stored name to the empty string, so an
				// earlier file name is lost after switching off and on; no undo is recorded here.
				if (value != this.m_IsValidPictureFile) 
				{
				this.m_PictureFile = ""; 
					this.m_IsValidPictureFile = value;
				}
			}
		}

		// Element: LearnerBrief
		[ElementInfoSeqClsOpt("LearnerBrief", "", XmlObjectBase.XmlElementType.None, typeof(TranslatableStringType))]			
		public TranslatableStringType LearnerBrief
		{
			// May return null, which means the element is absent; callers must check before use.
			get
			{
				return this.m_LearnerBrief;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "LearnerBrief", this.m_LearnerBrief, value);
				// Assigning null removes the element; the undo manager still receives the old
				// object so the removal can be reverted.
				if (value == null)
					this.m_LearnerBrief = null;
				else
				{
					// The assigned child is tagged with the element name "LearnerBrief" through
					// the base class before it is stored.
					base.SetElementName(value, "LearnerBrief");
					this.m_LearnerBrief = value;
				}
				this.NotifyPropertyChanged("LearnerBrief");
			}
		}

		// Element: ShowAtStart
		[ElementInfoSeqPrimOpt("ShowAtStart", "", "IsValidShowAtStart", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]			
		public bool ShowAtStart
		{
			// Throws until a value is set or IsValidShowAtStart is turned on, since Init leaves it
			// invalid.
			get
			{
				if (!this.IsValidShowAtStart) 
					throw new LtInvalidStateException("The Property ShowAtStart is not valid. Set ShowAtStartValid = true");
				return this.m_ShowAtStart;
			}
			// Setting a value also marks the element present, so even false is written out once
			// set.
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "ShowAtStart", this.m_ShowAtStart, value);
				this.m_IsValidShowAtStart = true;
				this.m_ShowAtStart = value;
				this.NotifyPropertyChanged("ShowAtStart");
			}
		}
		public bool IsValidShowAtStart
		{
			get	{ return this.m_IsValidShowAtStart;	}
			set	
			{ 
				// Unlike the six attributes, the reset here uses the default false.
				if (value != this.m_IsValidShowAtStart) 
				{
					this.m_ShowAtStart= Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidShowAtStart = value;
				}
			}
		}

		// Element: AvailableAtSimulation
		[ElementInfoSeqPrimOpt("AvailableAtSimulation", "", "IsValidAvailableAtSimulation", null, Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]			
		public bool AvailableAtSimulation
		{
			// Same optional pattern as ShowAtStart, starting invalid with default false.
			get
			{
				if (!this.IsValidAvailableAtSimulation) 
					throw new LtInvalidStateException("The Property AvailableAtSimulation is not valid. Set AvailableAtSimulationValid = true");
				return this.m_AvailableAtSimulation;
			}
			set
			{
				// Register a change
				UndoManagerAccess.UndoManager.OnChanged(this, "AvailableAtSimulation", this.m_AvailableAtSimulation, value);
				this.m_IsValidAvailableAtSimulation = true;
				this.m_AvailableAtSimulation = value;
				this.NotifyPropertyChanged("AvailableAtSimulation");
			}
		}
		public bool IsValidAvailableAtSimulation
		{
			get	{ return this.m_IsValidAvailableAtSimulation;	}
			set	
			{ 
				// Any change of the flag resets the value to false without undo or notification.
				if (value != this.m_IsValidAvailableAtSimulation) 
				{
					this.m_AvailableAtSimulation= Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
					this.m_IsValidAvailableAtSimulation = value;
				}
			}
		}

		/// <summary>
		/// Returns the same namespace string as TargetNamespace.
		/// </summary>
		public override string Namespace
		{
			get {return "http://www.zalrevel.com/Scenario";}
		}

		/// <summary>
		/// Returns this same object typed as the runtime base class, not a copy.
		/// </summary>
		public override XmlObjectBase GetBase()
		{
			return (XmlObjectBase)this;
		}

		// Attribute variables
		protected bool m_IsValidShowNameInLearnerBrief;
		/// <summary>
		/// Each optional value has a matching m_IsValid field; the getter checks that field, and
		/// the IsValid setter rewrites both fields together.
		/// </summary>
		protected bool m_ShowNameInLearnerBrief;
		protected bool m_IsValidShowAgeInLearnerBrief;
		protected bool m_ShowAgeInLearnerBrief;
		protected bool m_IsValidShowWeightInLearnerBrief;
		protected bool m_ShowWeightInLearnerBrief;
		protected bool m_IsValidShowHeightInLearnerBrief;
		protected bool m_ShowHeightInLearnerBrief;
		protected bool m_IsValidShowSexInLearnerBrief;
		protected bool m_ShowSexInLearnerBrief;
		protected bool m_IsValidShowPictureInLearnerBrief;
		protected bool m_ShowPictureInLearnerBrief;
      // Element variables
      protected string m_Name;
      /// <summary>
      /// Mandatory element fields have no valid flag and always hold a readable value.
      /// </summary>
      protected int m_Age;
      protected Enumerations.AgeUnitEnum m_AgeUnit;
      protected double m_Weight;
      protected Enumerations.WeightUnitEnum m_WeightUnit;
      protected double m_Height;
      protected Enumerations.HeightUnitEnum m_HeightUnit;
      protected Enumerations.SexEnum m_Sex;
      /// <summary>
      /// Decides whether PictureFile can be read and whether Clone copies it as present.
      /// </summary>
      protected bool m_IsValidPictureFile;
      protected string m_PictureFile;
      /// <summary>
      /// The only child held by reference; null means the element is absent, and Clone deep-copies
      /// it.
      /// </summary>
      protected TranslatableStringType m_LearnerBrief;
      /// <summary>
      /// This flag and the one below start false in Init, unlike the attribute flags, which start
      /// true.
      /// </summary>
      protected bool m_IsValidShowAtStart;
      protected bool m_ShowAtStart;
      protected bool m_IsValidAvailableAtSimulation;
      protected bool m_AvailableAtSimulation;
	}
}
