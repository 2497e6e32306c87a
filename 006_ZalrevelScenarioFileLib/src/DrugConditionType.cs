/*
 * Holds one drug condition of a scenario as an XML-bound object, with each attribute value in a
 * protected field and the optional ones paired with a validity flag that the matching getter
 * checks before returning. Init sets every field to its default, and Clone builds a fresh instance
 * through the same constructor before copying fields across, cloning the two child elements
 * deeply. Every property setter first reports the old and new value to the shared undo manager,
 * then stores the value, marks it valid where it has a flag, and raises a property-changed
 * notification. The IsValid properties toggle a flag and reset the value to its default without
 * notifying either party.
 */
namespace Zalrevel.ScenarioFileLib {
		/// <summary>
		/// The class-level metadata names the element type and target namespace that the XML
		/// runtime binds this class to.
		/// </summary>
		[LiquidTechnologies.Runtime.XmlObjectInfo(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.Sequence,LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, "DrugConditionType", "http://www.zalrevel.com/Scenario", true, true, false)]
		public  class DrugConditionType : Zalrevel.ScenarioFile.XmlCommonBase, IDrugConditionType {
				/// <summary>
				/// The optional attributes come in value and flag pairs; a false flag makes the
				/// public getter throw instead of returning the stored value.
				/// </summary>
				protected Enumerations.TransitionEnum  m_Transition;
				protected bool m_IsValidTransition;
				protected bool m_IsValidNextExecutionElementStorageId;
				protected uint  m_NextExecutionElementStorageId;
				protected TranslatableStringType  m_Description;
				protected ResponseGroupType  m_Response;
				/// <summary>
				/// IdToTest and TrueWhen have no validity flag, so their getters return the stored
				/// value without any check.
				/// </summary>
				protected string  m_IdToTest;
				protected Enumerations.TrueWhenEnum  m_TrueWhen;
				protected bool m_IsValidMustBeTrueFor_Seconds;
				protected uint  m_MustBeTrueFor_Seconds;
				protected bool m_IsValidTimeout_Seconds;
				protected uint  m_Timeout_Seconds;
				protected Enumerations.TimeoutEnum  m_TypeOfTimeout;
				protected bool m_IsValidTypeOfTimeout;
				protected bool m_IsValidTimerId;
				protected string  m_TimerId;
				protected bool m_IsValidRouteEnumId;
				protected string  m_RouteEnumId;
				/// <summary>
				/// Both constructors set the element name held by the base class before Init runs;
				/// the parameterless form uses the type name.
				/// </summary>
				public DrugConditionType() { _elementName = "DrugConditionType"; Init(); }
				public DrugConditionType(string elementName) { _elementName = elementName; Init();} 
                protected override void Init() { 
					// Each construction, including the one inside Clone, writes 0 to the static
					// iRegistrationIndicator on Registration, which is shared by every instance.
					Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;															
					// Transition, NextExecutionElementStorageId, MustBeTrueFor_Seconds,
					// Timeout_Seconds and TypeOfTimeout start valid with NONE or 0, while TimerId
					// and RouteEnumId start invalid, so their getters throw until a value is set.
					m_Transition = Enumerations.TransitionEnum.NONE; m_IsValidTransition = true;
					// The 0 default is parsed through the runtime's unsigned 32-bit conversion
					// with whitespace collapsing, giving the same value the attribute metadata
					// lists as its default.
					m_NextExecutionElementStorageId = LiquidTechnologies.Runtime.Conversions.ui4FromString("0",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE); m_IsValidNextExecutionElementStorageId = true;
					// Description and Response start as null, so a fresh condition holds no child
					// objects.
					m_Description = default(TranslatableStringType);
					m_Response = default(ResponseGroupType);
					m_IdToTest = "";
					m_TrueWhen = Enumerations.TrueWhenEnum.WHEN_TRUE;
					m_MustBeTrueFor_Seconds = LiquidTechnologies.Runtime.Conversions.ui4FromString("0",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE); m_IsValidMustBeTrueFor_Seconds = true;
					m_Timeout_Seconds = LiquidTechnologies.Runtime.Conversions.ui4FromString("0",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE); m_IsValidTimeout_Seconds = true;
					m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE; m_IsValidTypeOfTimeout = true;
					m_TimerId = ""; m_IsValidTimerId = false;
					m_RouteEnumId = ""; m_IsValidRouteEnumId = false;
					} public override object Clone() { 
                    // The constructor runs Init, and every field is then overwritten, so none of
                    // the defaults leak into the copy.
                    var _clone =  new DrugConditionType(_elementName) ;						
					_clone.m_Transition = this.m_Transition;
					_clone.m_IsValidTransition = this.m_IsValidTransition;
					_clone.m_NextExecutionElementStorageId = this.m_NextExecutionElementStorageId;
					_clone.m_IsValidNextExecutionElementStorageId = this.m_IsValidNextExecutionElementStorageId;
					// The child objects are cloned rather than shared, so edits to the copy's
					// Description or Response do not reach the original; a null child stays null.
					if (m_Description != null)
					   _clone.m_Description = (TranslatableStringType)m_Description.Clone();
					else _clone.m_Description = null;
					if (m_Response != null)
					   _clone.m_Response = (ResponseGroupType)m_Response.Clone();
					else _clone.m_Response = null;
					// Strings, enums and numbers are copied directly; strings cannot be changed in
					// place, so the two objects cannot affect each other through them.
					_clone.m_IdToTest = this.m_IdToTest;
					_clone.m_TrueWhen = this.m_TrueWhen;
					_clone.m_MustBeTrueFor_Seconds = this.m_MustBeTrueFor_Seconds;
					_clone.m_IsValidMustBeTrueFor_Seconds = this.m_IsValidMustBeTrueFor_Seconds;
					_clone.m_Timeout_Seconds = this.m_Timeout_Seconds;
					_clone.m_IsValidTimeout_Seconds = this.m_IsValidTimeout_Seconds;
					_clone.m_TypeOfTimeout = this.m_TypeOfTimeout;
					_clone.m_IsValidTypeOfTimeout = this.m_IsValidTypeOfTimeout;
					_clone.m_TimerId = this.m_TimerId;
					_clone.m_IsValidTimerId = this.m_IsValidTimerId;
					_clone.m_RouteEnumId = this.m_RouteEnumId;
					_clone.m_IsValidRouteEnumId = this.m_IsValidRouteEnumId;
					return _clone; }
                protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } } 
				/// <summary>
				/// The metadata ties the Transition XML attribute to the IsValidTransition flag, to
				/// the enum conversion methods on Enumerations, and to the default NONE.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoEnum("Transition", "", "IsValidTransition", typeof(Enumerations), "TransitionEnumFromString", "TransitionEnumToString","NONE")]
				public Enumerations.TransitionEnum Transition {
					get {
						// Throws LtInvalidStateException when the flag is false, rather than
						// returning the reset NONE value.
						if (!m_IsValidTransition) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Transition is not valid. Set TransitionValid = true");
						return m_Transition;
						}
					// The undo manager is told before the field changes, so it receives the old
					// value alongside the new one; the flag is then forced true, which turns an
					// invalid Transition back into a valid one.
					set { UndoManagerAccess.UndoManager.OnChanged(this, "Transition", m_Transition, value);
						m_Transition = value;
						m_IsValidTransition = true;
						// Notification comes last, after both the field and the flag hold the new
						// state.
						NotifyPropertyChanged("Transition");
						}
					}
				public bool IsValidTransition {
					get { return m_IsValidTransition; }
					// The value is reset only when the flag actually changes: with Transition
					// valid and holding some other value, setting the flag to true again keeps
					// that value, but setting it false and then true leaves NONE. No undo record
					// or change notification is raised here.
					set { if (value != m_IsValidTransition) {
						m_Transition = Enumerations.TransitionEnum.NONE;
						m_IsValidTransition = value;
						}
					} 
					} 
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("NextExecutionElementStorageId", "", "IsValidNextExecutionElementStorageId", LiquidTechnologies.Runtime.Conversions.ConversionType.ui4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
				public uint NextExecutionElementStorageId {
					get {
						if (!m_IsValidNextExecutionElementStorageId) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property NextExecutionElementStorageId is not valid. Set NextExecutionElementStorageIdValid = true");
						return m_NextExecutionElementStorageId;
						}
					// Assigning any value, including 0, marks the attribute valid again.
					set { UndoManagerAccess.UndoManager.OnChanged(this, "NextExecutionElementStorageId", m_NextExecutionElementStorageId, value);
						m_IsValidNextExecutionElementStorageId = true;
						m_NextExecutionElementStorageId = value;
						NotifyPropertyChanged("NextExecutionElementStorageId");
						}
					}
				public bool IsValidNextExecutionElementStorageId {
					get { return m_IsValidNextExecutionElementStorageId; }
					// Toggling the flag resets the stored id to 0 in either direction, so an id of
					// 42 becomes 0 after setting the flag false and then back to true.
					set { if (value != m_IsValidNextExecutionElementStorageId) {
						m_NextExecutionElementStorageId = LiquidTechnologies.Runtime.Conversions.ui4FromString("0",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE);
						m_IsValidNextExecutionElementStorageId = value;
						}
					} 
					} 
				/// <summary>
				/// The metadata binds Description as a child element of type TranslatableStringType
				/// within this type's sequence.
				/// </summary>
				[LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Description", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, typeof(TranslatableStringType))]
				public TranslatableStringType Description {
					get {
						return m_Description;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
						// A non-null value is renamed to "Description" through SetElementName
						// before being stored, so an object built under another element name is
						// written under this one; null is stored as is.
						if (value == null) m_Description = value; else {
                        SetElementName(value, "Description");m_Description = value; }
						NotifyPropertyChanged("Description");
						}
					}
				[LiquidTechnologies.Runtime.ElementInfoSeqClsOpt("Response", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.Element, typeof(ResponseGroupType))]
				public ResponseGroupType Response {
					get {
						return m_Response;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "Response", m_Response, value);
						// Applies the same renaming as Description, here to "Response"; assigning
						// null clears the child.
						if (value == null) m_Response = value; else {
                        SetElementName(value, "Response");m_Response = value; }
						NotifyPropertyChanged("Response");
						}
					}
				/// <summary>
				/// Unlike the metadata for TimerId, this metadata names no validity property,
				/// matching the missing flag field.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("IdToTest", "", LiquidTechnologies.Runtime.Conversions.ConversionType.escapedString, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public string IdToTest {
					get {
						return m_IdToTest;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "IdToTest", m_IdToTest, value);
						// The undo record receives the value as passed in, while the field stores
						// the result of WhitespaceUtils.Preserve.
						value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
						m_IdToTest = value;
						NotifyPropertyChanged("IdToTest");
						}
					}
				/// <summary>
				/// This metadata lists no validity property and a null default, while Init starts
				/// TrueWhen at WHEN_TRUE.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoEnum("TrueWhen", "", typeof(Enumerations), "TrueWhenEnumFromString", "TrueWhenEnumToString", null)]
				public Enumerations.TrueWhenEnum TrueWhen {
					get {
						return m_TrueWhen;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "TrueWhen", m_TrueWhen, value);
						m_TrueWhen = value;
						NotifyPropertyChanged("TrueWhen");
						}
					}
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("MustBeTrueFor_Seconds", "", "IsValidMustBeTrueFor_Seconds", LiquidTechnologies.Runtime.Conversions.ConversionType.ui4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
				public uint MustBeTrueFor_Seconds {
					get {
						// Throws once IsValidMustBeTrueFor_Seconds has been set false; reading
						// works again only after a value is assigned or the flag is set true.
						if (!m_IsValidMustBeTrueFor_Seconds) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property MustBeTrueFor_Seconds is not valid. Set MustBeTrueFor_SecondsValid = true");
						return m_MustBeTrueFor_Seconds;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "MustBeTrueFor_Seconds", m_MustBeTrueFor_Seconds, value);
						m_IsValidMustBeTrueFor_Seconds = true;
						m_MustBeTrueFor_Seconds = value;
						NotifyPropertyChanged("MustBeTrueFor_Seconds");
						}
					}
				public bool IsValidMustBeTrueFor_Seconds {
					get { return m_IsValidMustBeTrueFor_Seconds; }
					// As with the other flag setters, a change in either direction resets the
					// seconds to 0 with no undo record.
					set { if (value != m_IsValidMustBeTrueFor_Seconds) {
						m_MustBeTrueFor_Seconds = LiquidTechnologies.Runtime.Conversions.ui4FromString("0",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE);
						m_IsValidMustBeTrueFor_Seconds = value;
						}
					} 
					} 
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("Timeout_Seconds", "", "IsValidTimeout_Seconds", LiquidTechnologies.Runtime.Conversions.ConversionType.ui4, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, "0")]
				public uint Timeout_Seconds {
					get {
						if (!m_IsValidTimeout_Seconds) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Timeout_Seconds is not valid. Set Timeout_SecondsValid = true");
						return m_Timeout_Seconds;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "Timeout_Seconds", m_Timeout_Seconds, value);
						m_IsValidTimeout_Seconds = true;
						m_Timeout_Seconds = value;
						NotifyPropertyChanged("Timeout_Seconds");
						}
					}
				public bool IsValidTimeout_Seconds {
					get { return m_IsValidTimeout_Seconds; }
					set { if (value != m_IsValidTimeout_Seconds) {
						m_Timeout_Seconds = LiquidTechnologies.Runtime.Conversions.ui4FromString("0",LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.COLLAPSE);
						m_IsValidTimeout_Seconds = value;
						}
					} 
					} 
				/// <summary>
				/// TypeOfTimeout uses the TimeoutEnum conversion pair and a NONE default; it is
				/// stored apart from Timeout_Seconds, and neither setter touches the other.
				/// </summary>
				[LiquidTechnologies.Runtime.AttributeInfoEnum("TypeOfTimeout", "", "IsValidTypeOfTimeout", typeof(Enumerations), "TimeoutEnumFromString", "TimeoutEnumToString","NONE")]
				public Enumerations.TimeoutEnum TypeOfTimeout {
					get {
						if (!m_IsValidTypeOfTimeout) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property TypeOfTimeout is not valid. Set TypeOfTimeoutValid = true");
						return m_TypeOfTimeout;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "TypeOfTimeout", m_TypeOfTimeout, value);
						m_TypeOfTimeout = value;
						m_IsValidTypeOfTimeout = true;
						NotifyPropertyChanged("TypeOfTimeout");
						}
					}
				public bool IsValidTypeOfTimeout {
					get { return m_IsValidTypeOfTimeout; }
					set { if (value != m_IsValidTypeOfTimeout) {
						// Resetting to NONE on each flag change keeps an invalid TypeOfTimeout
						// from carrying an old enum value back when the flag is restored.
						m_TypeOfTimeout = Enumerations.TimeoutEnum.NONE;
						m_IsValidTypeOfTimeout = value;
						}
					} 
					} 
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("TimerId", "", "IsValidTimerId", LiquidTechnologies.Runtime.Conversions.ConversionType.escapedString, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public string TimerId {
					get {
						// A fresh instance throws here, because Init leaves IsValidTimerId false.
						if (!m_IsValidTimerId) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property TimerId is not valid. Set TimerIdValid = true");
						return m_TimerId;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "TimerId", m_TimerId, value);
						// Assigning any string, including an empty one, marks TimerId valid, and
						// the PRESERVE rule named in the metadata leaves its whitespace as given.
						value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
						m_IsValidTimerId = true;
						m_TimerId = value;
						NotifyPropertyChanged("TimerId");
						}
					}
				public bool IsValidTimerId {
					get { return m_IsValidTimerId; }
					set { if (value != m_IsValidTimerId) {
						// Clearing or restoring the flag empties the stored string, so TimerId
						// must be assigned again after the flag is turned back on.
						m_TimerId = "";
						m_IsValidTimerId = value;
						}
					} 
					} 
				[LiquidTechnologies.Runtime.AttributeInfoPrimitive("RouteEnumId", "", "IsValidRouteEnumId", LiquidTechnologies.Runtime.Conversions.ConversionType.escapedString, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.PRESERVE, "", -1L, -1L, "", "", "", "", -1L, -1L, -1L, null)]
				public string RouteEnumId {
					get {
						// Like TimerId, RouteEnumId is invalid on a fresh instance and throws here
						// until it is assigned.
						if (!m_IsValidRouteEnumId) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property RouteEnumId is not valid. Set RouteEnumIdValid = true");
						return m_RouteEnumId;
						}
					set { UndoManagerAccess.UndoManager.OnChanged(this, "RouteEnumId", m_RouteEnumId, value);
						value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
						m_IsValidRouteEnumId = true;
						m_RouteEnumId = value;
						NotifyPropertyChanged("RouteEnumId");
						}
					}
				public bool IsValidRouteEnumId {
					get { return m_IsValidRouteEnumId; }
					set { if (value != m_IsValidRouteEnumId) {
						// Flag changes empty RouteEnumId in both directions, matching Init's
						// default.
						m_RouteEnumId = "";
						m_IsValidRouteEnumId = value;
						}
					} 
					} 
				/// <summary>
				/// Namespace and TargetNamespace return the same constant, so the instance and type
				/// namespaces agree.
				/// </summary>
				public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } } 
				/// <summary>
				/// GetBase hands the runtime this object itself as its XmlObjectBase.
				/// </summary>
				public override LiquidTechnologies.Runtime.XmlObjectBase  GetBase() { return this; }} }
