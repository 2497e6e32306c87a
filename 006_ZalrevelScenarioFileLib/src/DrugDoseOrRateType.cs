/*
 * Holds a drug dose or rate definition as an XML-bound object: numeric range and display settings,
 * a patient-weight flag and a unit string, each exposed as an XML attribute property. Init zeroes
 * the numbers, starts IsRelativePatientWeight valid as false and InfusionRateUnit invalid, and
 * Clone copies every field into a new instance made with the same element name. Setters report old
 * and new values to the undo manager before storing, then raise a property-changed notification,
 * while the IsValid setters reset values silently.
 */
namespace Zalrevel.ScenarioFileLib {
		[LiquidTechnologies.Runtime.XmlObjectInfo(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Sequence,LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, "DrugDoseOrRateType", "http://www.zalrevel.com/Scenario", true, false, false)]
		public  class DrugDoseOrRateType : Zalrevel.ScenarioFile.XmlCommonBase {
				/// <summary>
				/// The five doubles have no validity flag, so their getters never throw; only
				/// IsRelativePatientWeight and InfusionRateUnit pair with a flag.
				/// </summary>
				protected double  m_DefaultValue;
				protected double  m_MinValue;
				protected double  m_MaxValue;
				protected double  m_ConversionFactorToISO;
				protected bool m_IsValidIsRelativePatientWeight;
				protected bool  m_IsRelativePatientWeight;
				protected double  m_DisplayDecimals;
				protected bool m_IsValidInfusionRateUnit;
				protected string  m_InfusionRateUnit;
				public DrugDoseOrRateType() { _elementName = "DrugDoseOrRateType"; Init(); }
				public DrugDoseOrRateType(string elementName) { _elementName = elementName; Init();} 
                protected override void Init() { 
					// As in DrugConditionType, each construction writes 0 to the shared static
					// iRegistrationIndicator.
					Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;															
					// All the doubles start at 0, so a fresh object has DefaultValue, MinValue,
					// MaxValue and ConversionFactorToISO all equal to 0 until one is read in or
					// assigned.
					m_DefaultValue = 0; 
					m_MinValue = 0; 
					m_MaxValue = 0; 
					m_ConversionFactorToISO = 0; 
					// The false default is parsed through the runtime's boolean conversion,
					// matching the "false" default in the attribute metadata, and the flag starts
					// true.
					m_IsRelativePatientWeight = LiquidTechnologies.Runtime.Conversions.booleanFromString("false",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE); m_IsValidIsRelativePatientWeight = true;
					m_DisplayDecimals = 0; 
					// InfusionRateUnit starts invalid, so reading it on a fresh object throws.
					m_InfusionRateUnit = ""; m_IsValidInfusionRateUnit = false;
					} public override object Clone() { 
                    // Every field is a value type or a string, so a field-by-field copy gives an
                    // independent clone with no nested Clone calls.
                    var _clone =  new DrugDoseOrRateType(_elementName) ;						
					_clone.m_DefaultValue = this.m_DefaultValue;
					_clone.m_MinValue = this.m_MinValue;
					_clone.m_MaxValue = this.m_MaxValue;
					_clone.m_ConversionFactorToISO = this.m_ConversionFactorToISO;
					_clone.m_IsRelativePatientWeight = this.m_IsRelativePatientWeight;
					_clone.m_IsValidIsRelativePatientWeight = this.m_IsValidIsRelativePatientWeight;
					_clone.m_DisplayDecimals = this.m_DisplayDecimals;
					_clone.m_InfusionRateUnit = this.m_InfusionRateUnit;
					_clone.m_IsValidInfusionRateUnit = this.m_IsValidInfusionRateUnit;
					return _clone; }
                protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } } 
				/// <summary>
				/// DefaultValue, MinValue and MaxValue are stored independently; no setter compares
				/// them, so a MinValue of 10 with a MaxValue of 5 is kept as given.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("DefaultValue", "", LiquidTechnologies.Runtime.Conversions.ConversionType.dbl, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public double DefaultValue {
					get {
						return m_DefaultValue;
						}
					// The undo manager gets the old value before the field is overwritten.
					set { UndoManagerAccess.UndoManager.OnChanged(this, "DefaultValue", m_DefaultValue, value);
						m_DefaultValue = value;
						NotifyPropertyChanged("DefaultValue");
						}
					}
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("MinValue", "", LiquidTechnologies.Runtime.Conversions.ConversionType.dbl, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public double MinValue {
					get {
						return m_MinValue;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "MinValue", m_MinValue, value);
						m_MinValue = value;
						NotifyPropertyChanged("MinValue");
						}
					}
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("MaxValue", "", LiquidTechnologies.Runtime.Conversions.ConversionType.dbl, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public double MaxValue {
					get {
						return m_MaxValue;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "MaxValue", m_MaxValue, value);
						m_MaxValue = value;
						NotifyPropertyChanged("MaxValue");
						}
					}
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("ConversionFactorToISO", "", LiquidTechnologies.Runtime.Conversions.ConversionType.dbl, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public double ConversionFactorToISO {
					get {
						return m_ConversionFactorToISO;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "ConversionFactorToISO", m_ConversionFactorToISO, value);
						m_ConversionFactorToISO = value;
						NotifyPropertyChanged("ConversionFactorToISO");
						}
					}
				/// <summary>
				/// The metadata ties this attribute to IsValidIsRelativePatientWeight and to a
				/// "false" default.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("IsRelativePatientWeight", "", "IsValidIsRelativePatientWeight", LiquidTechnologies.Runtime.Conversions.ConversionType._bool, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "false")]
				public bool IsRelativePatientWeight {
					get {
						if (!m_IsValidIsRelativePatientWeight) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property IsRelativePatientWeight is not valid. Set IsRelativePatientWeightValid = true");
						return m_IsRelativePatientWeight;
						}
					// Assigning false still marks the attribute valid; unlike a flag reset, it
					// also records an undo entry and sends a notification.
					set { UndoManagerAccess.UndoManager.OnChanged(this, "IsRelativePatientWeight", m_IsRelativePatientWeight, value);
						m_IsValidIsRelativePatientWeight = true;
						m_IsRelativePatientWeight = value;
						NotifyPropertyChanged("IsRelativePatientWeight");
						}
					}
				public bool IsValidIsRelativePatientWeight {
					get { return m_IsValidIsRelativePatientWeight; }
					// A flag change in either direction resets the stored value to false without
					// an undo record.
					set { if (value != m_IsValidIsRelativePatientWeight) {
						m_IsRelativePatientWeight = LiquidTechnologies.Runtime.Conversions.booleanFromString("false",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE);
						m_IsValidIsRelativePatientWeight = value;
						}
					} 
					} 
				/// <summary>
				/// DisplayDecimals uses the double conversion, so a fractional value such as 2.5 is
				/// stored as given.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("DisplayDecimals", "", LiquidTechnologies.Runtime.Conversions.ConversionType.dbl, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public double DisplayDecimals {
					get {
						return m_DisplayDecimals;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "DisplayDecimals", m_DisplayDecimals, value);
						m_DisplayDecimals = value;
						NotifyPropertyChanged("DisplayDecimals");
						}
					}
				/// <summary>
				/// Whitespace in the unit string is kept as given under the PRESERVE rule.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("InfusionRateUnit", "", "IsValidInfusionRateUnit", LiquidTechnologies.Runtime.Conversions.ConversionType.escapedString, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public string InfusionRateUnit {
					get {
						if (!m_IsValidInfusionRateUnit) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property InfusionRateUnit is not valid. Set InfusionRateUnitValid = true");
						return m_InfusionRateUnit;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "InfusionRateUnit", m_InfusionRateUnit, value);
						// The undo record holds the raw value passed in, while the field stores
						// the Preserve result, and the flag turns true even for an empty string.
						value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
						m_IsValidInfusionRateUnit = true;
						m_InfusionRateUnit = value;
						NotifyPropertyChanged("InfusionRateUnit");
						}
					}
				public bool IsValidInfusionRateUnit {
					get { return m_IsValidInfusionRateUnit; }
					set { if (value != m_IsValidInfusionRateUnit) {
						// Toggling the flag clears the unit to an empty string in both directions.
						m_InfusionRateUnit = "";
						m_IsValidInfusionRateUnit = value;
						}
					} 
					} 
				/// <summary>
				/// Both namespace properties return the same constant string.
				/// </summary>
				public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } } 
				public override LiquidTechnologies.Runtime.XmlObjectBase  GetBase() { return this; }} }
