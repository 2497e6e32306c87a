/*
 * Models one execution element of a scenario: an unsigned StorageId attribute, four defaulted
 * attributes (two booleans and two integers) each paired with a validity flag, optional
 * DisplayName, Description, EntryResponse, ExitResponse and Conditions children, and a Location
 * point. The class is partial; Init and Clone each finish by calling InitOlderFormat and
 * CloneOlderFormat on the instance after the members here are set up. Setters follow one order:
 * the undo manager receives the old and new value, the field is stored, then a change notification
 * is raised. The validity flags let a caller mark a defaulted attribute as absent, after which its
 * getter throws.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    using System.Windows;

    using Zalrevel.ScenarioFile;

    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"ExecutionElementType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public partial class ExecutionElementType : XmlCommonBase
    {
        /// <summary>
        /// StorageId has no validity flag, so its getter never throws and a new element reads 0.
        /// </summary>
        protected uint m_StorageId;
        /// <summary>
        /// Each m_IsValid flag below gates the value field after it; Init sets all four to true, so
        /// a new element returns the defaults instead of throwing.
        /// </summary>
        protected bool m_IsValidVisibleInOnTheFly;
        protected bool m_VisibleInOnTheFly;
        protected bool m_IsValidRemovePendingDelays;
        protected bool m_RemovePendingDelays;
        protected bool m_IsValidDefaultNrShocksToEnterState;
        protected int m_DefaultNrShocksToEnterState;
        protected bool m_IsValidDefaultShockThreshold_Joule;
        protected int m_DefaultShockThreshold_Joule;
        protected TranslatableStringType m_DisplayName;
        protected TranslatableStringType m_Description;
        protected ResponseGroupType m_EntryResponse;
        protected ResponseGroupType m_ExitResponse;
        protected ConditionsType m_Conditions;
        /// <summary>
        /// Location is a System.Windows.Point, a value type, so assignment and Clone copy the
        /// coordinates rather than share an object.
        /// </summary>
        protected Point m_Location;
        public ExecutionElementType() { _elementName = @"ExecutionElementType"; Init(); }
        public ExecutionElementType(string elementName) { _elementName = elementName; Init(); }
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            m_StorageId = 0;
            // The boolean and integer defaults are parsed from the same text, "false" and "0",
            // that the matching attribute metadata lists as the default.
            m_VisibleInOnTheFly = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.E_collapse);
            m_IsValidVisibleInOnTheFly = true;
            m_RemovePendingDelays = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.E_collapse);
            m_IsValidRemovePendingDelays = true;
            m_DefaultNrShocksToEnterState = Conversions.i4FromString("0", WhitespaceUtils.WhitespaceRule.E_collapse);
            m_IsValidDefaultNrShocksToEnterState = true;
            m_DefaultShockThreshold_Joule = Conversions.i4FromString("0", WhitespaceUtils.WhitespaceRule.E_collapse);
            m_IsValidDefaultShockThreshold_Joule = true;
            m_DisplayName = null;
            m_Description = null;
            m_EntryResponse = null;
            m_ExitResponse = null;
            m_Conditions = null;
            m_Location = new System.Windows.Point(0.0, 0.0);
            // InitOlderFormat is called last, after every field above has its default, so it sees
            // a fully initialised instance.
            InitOlderFormat();
        }
        public override System.Object Clone()
        {
            // The constructor runs Init, so the clone starts with defaults and InitOlderFormat
            // already applied before the fields are overwritten below.
            ExecutionElementType clone = new ExecutionElementType(_elementName);
            clone.m_StorageId = m_StorageId;
            clone.m_VisibleInOnTheFly = m_VisibleInOnTheFly;
            clone.m_IsValidVisibleInOnTheFly = m_IsValidVisibleInOnTheFly;
            clone.m_RemovePendingDelays = m_RemovePendingDelays;
            clone.m_IsValidRemovePendingDelays = m_IsValidRemovePendingDelays;
            clone.m_DefaultNrShocksToEnterState = m_DefaultNrShocksToEnterState;
            clone.m_IsValidDefaultNrShocksToEnterState = m_IsValidDefaultNrShocksToEnterState;
            clone.m_DefaultShockThreshold_Joule = m_DefaultShockThreshold_Joule;
            clone.m_IsValidDefaultShockThreshold_Joule = m_IsValidDefaultShockThreshold_Joule;
            clone.m_DisplayName = null;
            // Each optional child is cleared and then replaced by its own Clone only when the
            // source has one, so a missing child stays missing in the copy.
            if (m_DisplayName != null) clone.m_DisplayName = (TranslatableStringType)m_DisplayName.Clone();
            clone.m_Description = null;
            if (m_Description != null) clone.m_Description = (TranslatableStringType)m_Description.Clone();
            clone.m_EntryResponse = null;
            if (m_EntryResponse != null) clone.m_EntryResponse = (ResponseGroupType)m_EntryResponse.Clone();
            clone.m_ExitResponse = null;
            if (m_ExitResponse != null) clone.m_ExitResponse = (ResponseGroupType)m_ExitResponse.Clone();
            clone.m_Conditions = null;
            if (m_Conditions != null) clone.m_Conditions = (ConditionsType)m_Conditions.Clone();
            clone.m_Location = m_Location;
            // CloneOlderFormat receives the clone after all fields above are copied, so whatever
            // it sets lands on top of those values.
            CloneOlderFormat(clone);

            return clone;
        }

        protected override string TargetNamespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        /// <summary>
        /// Unlike the other attributes, this metadata passes the Scenario namespace and no
        /// validity-flag name, matching the absence of an IsValid property for StorageId.
        /// </summary>
        [AttributeInfoPrimitive(@"StorageId", @"http://www.zalrevel.com/Scenario", Conversions.ConversionType.E_UI4, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint StorageId
        {
            get { return m_StorageId; }
            set
            {
                // The undo manager is given the previous number before the field is overwritten,
                // and listeners are notified only after the new value is in place.
                UndoManagerAccess.UndoManager.OnChanged(this, "StorageId", m_StorageId, value);
                m_StorageId = value;
                NotifyPropertyChanged("StorageId");
            }
        }
        [AttributeInfoPrimitive(@"VisibleInOnTheFly", "", @"IsValidVisibleInOnTheFly", Conversions.ConversionType.E_Boolean, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, @"false")]
        public bool VisibleInOnTheFly
        {
            // Throws LtInvalidStateException once the flag was cleared through
            // IsValidVisibleInOnTheFly; any assignment through the setter makes it readable again.
            get { if (!m_IsValidVisibleInOnTheFly) throw new LtInvalidStateException("The Property VisibleInOnTheFly is not valid. Set VisibleInOnTheFlyValid = true"); return m_VisibleInOnTheFly; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "VisibleInOnTheFly", m_VisibleInOnTheFly, value);
                m_IsValidVisibleInOnTheFly = true;
                m_VisibleInOnTheFly = value;
                NotifyPropertyChanged("VisibleInOnTheFly");
            }
        }
        public bool IsValidVisibleInOnTheFly
        {
            get { return m_IsValidVisibleInOnTheFly; }
            set
            {
                // A real change of the flag resets the value to false, so turning it off and on
                // again loses a true stored before; repeating the current flag value changes
                // nothing.
                if (value != m_IsValidVisibleInOnTheFly)
                {
                    m_VisibleInOnTheFly = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.E_collapse);
                    m_IsValidVisibleInOnTheFly = value;
                }
            }
        }
        [AttributeInfoPrimitive(@"RemovePendingDelays", "", @"IsValidRemovePendingDelays", Conversions.ConversionType.E_Boolean, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, @"false")]
        public bool RemovePendingDelays
        {
            // Same guard as VisibleInOnTheFly: reading after IsValidRemovePendingDelays was set to
            // false throws until a value is assigned.
            get { if (!m_IsValidRemovePendingDelays) throw new LtInvalidStateException("The Property RemovePendingDelays is not valid. Set RemovePendingDelaysValid = true"); return m_RemovePendingDelays; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "RemovePendingDelays", m_RemovePendingDelays, value);
                m_IsValidRemovePendingDelays = true;
                m_RemovePendingDelays = value;
                NotifyPropertyChanged("RemovePendingDelays");
            }
        }
        public bool IsValidRemovePendingDelays
        {
            get { return m_IsValidRemovePendingDelays; }
            set
            {
                if (value != m_IsValidRemovePendingDelays)
                {
                    // Resets to false on any change of the flag, the same default parsed in Init.
                    m_RemovePendingDelays = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.E_collapse);
                    m_IsValidRemovePendingDelays = value;
                }
            }
        }
        [AttributeInfoPrimitive(@"DefaultNrShocksToEnterState", "", @"IsValidDefaultNrShocksToEnterState", Conversions.ConversionType.E_I4, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, @"0")]
        public int DefaultNrShocksToEnterState
        {
            // Because Init marks this valid with 0, a fresh element returns 0 here; only an
            // explicit false on the flag makes the read throw.
            get { if (!m_IsValidDefaultNrShocksToEnterState) throw new LtInvalidStateException("The Property DefaultNrShocksToEnterState is not valid. Set DefaultNrShocksToEnterStateValid = true"); return m_DefaultNrShocksToEnterState; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "DefaultNrShocksToEnterState", m_DefaultNrShocksToEnterState, value);
                m_IsValidDefaultNrShocksToEnterState = true;
                m_DefaultNrShocksToEnterState = value;
                NotifyPropertyChanged("DefaultNrShocksToEnterState");
            }
        }
        public bool IsValidDefaultNrShocksToEnterState
        {
            get { return m_IsValidDefaultNrShocksToEnterState; }
            set
            {
                // Worked example: with the value at 3, setting the flag to false stores 0 and
                // marks it invalid; setting it to true afterwards leaves it at 0, not 3.
                if (value != m_IsValidDefaultNrShocksToEnterState)
                {
                    m_DefaultNrShocksToEnterState = Conversions.i4FromString("0", WhitespaceUtils.WhitespaceRule.E_collapse);
                    m_IsValidDefaultNrShocksToEnterState = value;
                }
            }
        }
        [AttributeInfoPrimitive(@"DefaultShockThreshold_Joule", "", @"IsValidDefaultShockThreshold_Joule", Conversions.ConversionType.E_I4, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, @"0")]
        public int DefaultShockThreshold_Joule
        {
            // Reading throws only while IsValidDefaultShockThreshold_Joule is false; the setter
            // both stores the number and revalidates it.
            get { if (!m_IsValidDefaultShockThreshold_Joule) throw new LtInvalidStateException("The Property DefaultShockThreshold_Joule is not valid. Set DefaultShockThreshold_JouleValid = true"); return m_DefaultShockThreshold_Joule; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "DefaultShockThreshold_Joule", m_DefaultShockThreshold_Joule, value);
                m_IsValidDefaultShockThreshold_Joule = true;
                m_DefaultShockThreshold_Joule = value;
                NotifyPropertyChanged("DefaultShockThreshold_Joule");
            }
        }
        public bool IsValidDefaultShockThreshold_Joule
        {
            get { return m_IsValidDefaultShockThreshold_Joule; }
            set
            {
                if (value != m_IsValidDefaultShockThreshold_Joule)
                {
                    // Any flip of the flag resets the threshold to 0, the same value parsed in
                    // Init.
                    m_DefaultShockThreshold_Joule = Conversions.i4FromString("0", WhitespaceUtils.WhitespaceRule.E_collapse);
                    m_IsValidDefaultShockThreshold_Joule = value;
                }
            }
        }
        [ElementInfoSeqClsOpt(@"DisplayName", "", XmlObjectBase.XmlElementType.cls, typeof(TranslatableStringType))]
        public TranslatableStringType DisplayName
        {
            get { return m_DisplayName; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "DisplayName", m_DisplayName, value);
                // Null is accepted and just clears the child; a non-null value is passed to
                // SetElementName with "DisplayName" before it is stored.
                if (value == null) m_DisplayName = null;
                else
                {
                    SetElementName(value, "DisplayName");
                    m_DisplayName = value;
                }
                NotifyPropertyChanged("DisplayName");
            }
        }
        [ElementInfoSeqClsOpt(@"Description", "", XmlObjectBase.XmlElementType.cls, typeof(TranslatableStringType))]
        public TranslatableStringType Description
        {
            get { return m_Description; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Description", m_Description, value);
                // Same pattern as DisplayName with "Description" as the name; the undo call above
                // still records the old child when null is assigned.
                if (value == null) m_Description = null;
                else
                {
                    SetElementName(value, "Description");
                    m_Description = value;
                }
                NotifyPropertyChanged("Description");
            }
        }
        [ElementInfoSeqClsOpt(@"EntryResponse", "", XmlObjectBase.XmlElementType.cls, typeof(ResponseGroupType))]
        public ResponseGroupType EntryResponse
        {
            get { return m_EntryResponse; }
            set
            {
                // EntryResponse and ExitResponse hold the same type; each setter passes its own
                // slot name to SetElementName before storing the child.
                UndoManagerAccess.UndoManager.OnChanged(this, "EntryResponse", m_EntryResponse, value);
                if (value == null) m_EntryResponse = null;
                else
                {
                    SetElementName(value, "EntryResponse");
                    m_EntryResponse = value;
                }
                NotifyPropertyChanged("EntryResponse");
            }
        }
        [ElementInfoSeqClsOpt(@"ExitResponse", "", XmlObjectBase.XmlElementType.cls, typeof(ResponseGroupType))]
        public ResponseGroupType ExitResponse
        {
            get { return m_ExitResponse; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "ExitResponse", m_ExitResponse, value);
                if (value == null) m_ExitResponse = null;
                else
                {
                    SetElementName(value, "ExitResponse");
                    m_ExitResponse = value;
                }
                NotifyPropertyChanged("ExitResponse");
            }
        }
        [ElementInfoSeqClsOpt(@"Conditions", "", XmlObjectBase.XmlElementType.cls, typeof(ConditionsType))]
        public ConditionsType Conditions
        {
            get { return m_Conditions; }
            set
            {
                // Conditions follows the same optional-child pattern: null clears the field,
                // anything else is passed to SetElementName with "Conditions" and stored.
                UndoManagerAccess.UndoManager.OnChanged(this, "Conditions", m_Conditions, value);
                if (value == null) m_Conditions = null;
                else
                {
                    SetElementName(value, "Conditions");
                    m_Conditions = value;
                }
                NotifyPropertyChanged("Conditions");
            }
        }

        public override string Namespace { get { return @"http://www.zalrevel.com/Scenario"; } }

        public override XmlObjectBase GetBase() { return this; }

        /// <summary>
        /// Location carries no XML metadata attribute, unlike the other properties, but its setter
        /// still goes through the undo manager and raises a change notification.
        /// </summary>
        public Point Location
        {
            get { return m_Location; }
            set { UndoManagerAccess.UndoManager.OnChanged(this, "Location", m_Location, value); m_Location = value; NotifyPropertyChanged("Location"); }
        }
    }
}
