/*
 * Holds one drug-administration entry of an XML scenario document: a route id, four boolean
 * attributes and a display-name string (each with a validity flag), two optional child elements
 * and a list of dose-adjust enum values. Both constructors call Init, which sets every field to
 * its default, and Clone builds a fresh instance and copies each field over. Every value setter
 * reports the old and new value to UndoManagerAccess.UndoManager before changing the field, then
 * calls NotifyPropertyChanged. For flagged attributes the getter throws while the flag is false,
 * setting the value turns the flag on, and changing the flag resets the value to its default.
 */
using System;
using System.Timers;
using System.Windows;
using LiquidTechnologies.Runtime;
using System.Runtime.CompilerServices;
using Zalrevel.ScenarioFile;
using LtConversions = LiquidTechnologies.Runtime.Conversions;
namespace Zalrevel.ScenarioFileLib {
/// <summary>Represents the XML Element. ("DrugAdminType")</summary>
[XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element,"DrugAdminType","http://www.zalrevel.com/Scenario", true, false, false)]
public class DrugAdminType : XmlCommonBase {

/// <summary>
/// Unlike the other attributes this string has no validity flag, so it is always readable and
/// starts as an empty string.
/// </summary>
protected string m_RouteEnumId;

/// <summary>
/// Each IsValid flag marks whether its paired value counts as set; the property getter throws when
/// the flag is false.
/// </summary>
protected bool m_IsValidStopAdmin;
protected bool m_StopAdmin;

protected bool m_IsValidIncludeInView;
protected bool m_IncludeInView;

protected bool m_IsValidPreselectInView;
protected bool m_PreselectInView;

protected bool m_IsValidShowPatientWeight;
protected bool m_ShowPatientWeight;

/// <summary>
/// This is the only flagged attribute that Init leaves invalid, so reading it on a new instance
/// throws until it is assigned.
/// </summary>
protected bool m_IsValidVSIITmpDisplayName;
protected string m_VSIITmpDisplayName;

/// <summary>
/// Null means the optional Concentration child element is absent; Init starts it as null.
/// </summary>
protected DrugConcentrationType m_Concentration;

protected DrugDoseOrRateType m_DoseOrRate;

/// <summary>
/// Created once in Init and never replaced; AllowAdjustingCol exposes it without a setter, so
/// callers change its contents rather than swap the instance.
/// </summary>
protected XmlEnumTypeCollection<Enumerations.DoseAdjustEnum> m_AllowAdjustingCol;

/// <summary>
/// The boolean defaults are parsed from the same literals given as default values in each
/// attribute's metadata, so IncludeInView starts true and the other three start false.
/// </summary>
protected override void Init() {
Registration.iRegistrationIndicator = 0;
m_RouteEnumId = "";
m_StopAdmin = LtConversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidStopAdmin = true;
m_IncludeInView = LtConversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidIncludeInView = true;
m_PreselectInView = LtConversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidPreselectInView = true;
m_ShowPatientWeight = LtConversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowPatientWeight = true;
m_VSIITmpDisplayName = "";
m_IsValidVSIITmpDisplayName = false;
m_Concentration = null;

m_DoseOrRate = null;

// Items convert to and from text through the methods named DoseAdjustEnumFromString and
// DoseAdjustEnumToString, which are passed by name together with typeof(Enumerations).
m_AllowAdjustingCol = new XmlEnumTypeCollection<Enumerations.DoseAdjustEnum>("AllowAdjusting","", 0, -1, typeof(Enumerations), "DoseAdjustEnumFromString", "DoseAdjustEnumToString");
}
public DrugAdminType(){
_elementName = "DrugAdminType";
Init();
}
/// <summary>
/// Lets an instance carry an element name other than "DrugAdminType"; Clone uses this constructor
/// so a copy keeps the source's name.
/// </summary>
public DrugAdminType(string elementName) {
_elementName = elementName;
Init();
}
/// <summary>
/// The new instance has already run Init, so its AllowAdjusting collection is empty and its
/// children are null before the copying below.
/// </summary>
public override object Clone() {
DrugAdminType clone = (DrugAdminType)(new DrugAdminType(_elementName));
clone.m_RouteEnumId = m_RouteEnumId;
clone.m_StopAdmin = m_StopAdmin;
clone.m_IsValidStopAdmin = m_IsValidStopAdmin;
clone.m_IncludeInView = m_IncludeInView;
clone.m_IsValidIncludeInView = m_IsValidIncludeInView;
clone.m_PreselectInView = m_PreselectInView;
clone.m_IsValidPreselectInView = m_IsValidPreselectInView;
clone.m_ShowPatientWeight = m_ShowPatientWeight;
clone.m_IsValidShowPatientWeight = m_IsValidShowPatientWeight;
clone.m_VSIITmpDisplayName = m_VSIITmpDisplayName;
clone.m_IsValidVSIITmpDisplayName = m_IsValidVSIITmpDisplayName;
// Child elements are copied through their own Clone, so the copy does not share Concentration or
// DoseOrRate objects with the source; a null child stays null.
clone.m_Concentration = null; if (m_Concentration != null)
clone.m_Concentration = (DrugConcentrationType) m_Concentration.Clone();

clone.m_DoseOrRate = null; if (m_DoseOrRate != null)
clone.m_DoseOrRate = (DrugDoseOrRateType) m_DoseOrRate.Clone();

// Appends into the fresh, empty collection from Init, so the copy ends with the same values in the
// same order.
foreach(Enumerations.DoseAdjustEnum item in m_AllowAdjustingCol) clone.m_AllowAdjustingCol.Add(item);
return clone;
}
protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }

/// <summary>Represents the Attribute ("RouteEnumId")</summary>
/// <remarks>Must be a valid xs:string. Type: String.</remarks>
[AttributeInfoPrimitiveAttribute("RouteEnumId", "", LtConversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
public string RouteEnumId {
get { return m_RouteEnumId;  }
set {
// The undo record is made with the old value before the field is overwritten; moving this call
// after the assignment would record the new value twice.
UndoManagerAccess.UndoManager.OnChanged(this, "RouteEnumId", m_RouteEnumId, value);
// RouteEnumId uses the Preserve whitespace rule, matching its attribute metadata, unlike the
// Collapse rule on the booleans.
value = WhitespaceUtils.Preserve(value);
m_RouteEnumId = value;
NotifyPropertyChanged("RouteEnumId");
}
}

/// <summary>Represents the Attribute ("StopAdmin")</summary>
/// <remarks>Must be a valid xs:boolean. Type: Boolean.</remarks>
[AttributeInfoPrimitiveAttribute("StopAdmin", "", "IsValidStopAdmin", LtConversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
public bool StopAdmin {
get {
                        // Reading while the flag is false throws LtInvalidStateException instead
                        // of returning the stored default.
                        if (! m_IsValidStopAdmin)
                            throw new LtInvalidStateException("The Property StopAdmin is not valid. Set StopAdminValid = true");
                        return m_StopAdmin;
                    }
set {
UndoManagerAccess.UndoManager.OnChanged(this, "StopAdmin", m_StopAdmin, value);
// Assigning a value always marks it valid, so a later get succeeds.
m_IsValidStopAdmin = true;
 m_StopAdmin = value;
NotifyPropertyChanged("StopAdmin");
}
}
public bool IsValidStopAdmin {
get {
return m_IsValidStopAdmin ;
}
set {
// Only a real change of the flag does anything, and the value is reset to false either way; for
// example after StopAdmin = true, setting the flag false and then true again leaves StopAdmin
// false. The flag setter records no undo entry and sends no change notification.
if (value != m_IsValidStopAdmin) {
m_StopAdmin = LtConversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidStopAdmin = value;
}
}
}

/// <summary>Represents the Attribute ("IncludeInView")</summary>
/// <remarks>Must be a valid xs:boolean. Type: Boolean.</remarks>
[AttributeInfoPrimitiveAttribute("IncludeInView", "", "IsValidIncludeInView", LtConversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "true")]
public bool IncludeInView {
get {
                        if (! m_IsValidIncludeInView)
                            throw new LtInvalidStateException("The Property IncludeInView is not valid. Set IncludeInViewValid = true");
                        return m_IncludeInView;
                    }
set {
UndoManagerAccess.UndoManager.OnChanged(this, "IncludeInView", m_IncludeInView, value);
m_IsValidIncludeInView = true;
 m_IncludeInView = value;
NotifyPropertyChanged("IncludeInView");
}
}
public bool IsValidIncludeInView {
get {
return m_IsValidIncludeInView ;
}
set {
if (value != m_IsValidIncludeInView) {
// The reset value here is true, matching the IncludeInView default set in Init.
m_IncludeInView = LtConversions.booleanFromString("true", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidIncludeInView = value;
}
}
}

/// <summary>Represents the Attribute ("PreselectInView")</summary>
/// <remarks>Must be a valid xs:boolean. Type: Boolean.</remarks>
[AttributeInfoPrimitiveAttribute("PreselectInView", "", "IsValidPreselectInView", LtConversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
public bool PreselectInView {
get {
                        if (! m_IsValidPreselectInView)
                            throw new LtInvalidStateException("The Property PreselectInView is not valid. Set PreselectInViewValid = true");
                        return m_PreselectInView;
                    }
set {
UndoManagerAccess.UndoManager.OnChanged(this, "PreselectInView", m_PreselectInView, value);
m_IsValidPreselectInView = true;
 m_PreselectInView = value;
NotifyPropertyChanged("PreselectInView");
}
}
public bool IsValidPreselectInView {
get {
return m_IsValidPreselectInView ;
}
set {
if (value != m_IsValidPreselectInView) {
// Resets to false, the PreselectInView default, whenever the flag changes.
m_PreselectInView = LtConversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidPreselectInView = value;
}
}
}

/// <summary>Represents the Attribute ("ShowPatientWeight")</summary>
/// <remarks>Must be a valid xs:boolean. Type: Boolean.</remarks>
[AttributeInfoPrimitiveAttribute("ShowPatientWeight", "", "IsValidShowPatientWeight", LtConversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
public bool ShowPatientWeight {
get {
                        if (! m_IsValidShowPatientWeight)
                            throw new LtInvalidStateException("The Property ShowPatientWeight is not valid. Set ShowPatientWeightValid = true");
                        return m_ShowPatientWeight;
                    }
set {
UndoManagerAccess.UndoManager.OnChanged(this, "ShowPatientWeight", m_ShowPatientWeight, value);
m_IsValidShowPatientWeight = true;
 m_ShowPatientWeight = value;
NotifyPropertyChanged("ShowPatientWeight");
}
}
public bool IsValidShowPatientWeight {
get {
return m_IsValidShowPatientWeight ;
}
set {
if (value != m_IsValidShowPatientWeight) {
// Resets to false, the ShowPatientWeight default, whenever the flag changes.
m_ShowPatientWeight = LtConversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
m_IsValidShowPatientWeight = value;
}
}
}

/// <summary>Represents the Attribute ("VSIITmpDisplayName")</summary>
/// <remarks>Must be a valid xs:string. Type: String.</remarks>
[AttributeInfoPrimitiveAttribute("VSIITmpDisplayName", "", "IsValidVSIITmpDisplayName", LtConversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
public string VSIITmpDisplayName {
get {
                        if (! m_IsValidVSIITmpDisplayName)
                            throw new LtInvalidStateException("The Property VSIITmpDisplayName is not valid. Set VSIITmpDisplayNameValid = true");
                        return m_VSIITmpDisplayName;
                    }
set {
UndoManagerAccess.UndoManager.OnChanged(this, "VSIITmpDisplayName", m_VSIITmpDisplayName, value);
value = WhitespaceUtils.Preserve(value);
// Setting the string marks it valid even when the value is empty, which differs from the invalid
// state Init starts with.
m_IsValidVSIITmpDisplayName = true;
m_VSIITmpDisplayName = value;
NotifyPropertyChanged("VSIITmpDisplayName");
}
}
public bool IsValidVSIITmpDisplayName {
get {
return m_IsValidVSIITmpDisplayName ;
}
set {
if (value != m_IsValidVSIITmpDisplayName) {
// Changing the flag in either direction clears the stored name to an empty string.
m_VSIITmpDisplayName = "";
m_IsValidVSIITmpDisplayName = value;
}
}
}

/// <summary>Represents the Element ("Concentration")</summary>
/// <remarks>Can be null. Type: DrugConcentrationType.</remarks>
[ElementInfoSeqClsOptAttribute("Concentration", "", XmlObjectBase.XmlElementType.Element, typeof(DrugConcentrationType))]
public DrugConcentrationType Concentration {
get { return m_Concentration;}
set {
UndoManagerAccess.UndoManager.OnChanged(this, "Concentration", m_Concentration, value);
// Assigning null removes the child element; the undo record and notification still happen.
if (value == null) m_Concentration = null;
else {
// The child is passed to SetElementName with the tag name of this slot before it is stored.
SetElementName(value, "Concentration");
m_Concentration = value;
}
NotifyPropertyChanged("Concentration");
}
}
/// <summary>Represents the Element ("DoseOrRate")</summary>
/// <remarks>Can be null. Type: DrugDoseOrRateType.</remarks>
[ElementInfoSeqClsOptAttribute("DoseOrRate", "", XmlObjectBase.XmlElementType.Element, typeof(DrugDoseOrRateType))]
public DrugDoseOrRateType DoseOrRate {
get { return m_DoseOrRate;}
set {
UndoManagerAccess.UndoManager.OnChanged(this, "DoseOrRate", m_DoseOrRate, value);
if (value == null) m_DoseOrRate = null;
else {
// Same pattern as Concentration: a non-null child is passed to SetElementName with "DoseOrRate"
// before being stored.
SetElementName(value, "DoseOrRate");
m_DoseOrRate = value;
}
NotifyPropertyChanged("DoseOrRate");
}
}

/// <summary>Represents the Element ("AllowAdjusting")</summary>
/// <remarks>Not null (use .Count). Type: DoseAdjustEnum.</remarks>
[ElementInfoSeqEnumColAttribute("AllowAdjusting", "")]
public XmlEnumTypeCollection<Enumerations.DoseAdjustEnum> AllowAdjustingCol { get { return m_AllowAdjustingCol;}}

/// <summary>
/// Returns the same namespace string as TargetNamespace.
/// </summary>
public override string Namespace { get { return "http://www.zalrevel.com/Scenario"; } }

/// <summary>
/// Returns this object itself.
/// </summary>
public override XmlObjectBase GetBase() { return this; }

}// End DrugAdminType Class Definition
}// End Namespace
