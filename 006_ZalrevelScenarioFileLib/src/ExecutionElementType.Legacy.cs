/*
 * Adds optional members of an older layout to the scenario execution element, along with the types
 * that hold them, so the XML layer can read, write and clone them. Each scalar member pairs a
 * value with an IsValid flag that marks whether it is present. Its getter throws while the flag is
 * false. Its setter records the old and new value with the undo manager, sets the flag, stores the
 * value and raises a change notice. Each child-object member is null when absent and is renamed to
 * its tag when assigned, and InitOlderFormat and CloneOlderFormat start these members absent and
 * copy them child by child.
 */
using System;
using LiquidTechnologies.Runtime;

namespace Zalrevel.ScenarioFileLib
{
    using Zalrevel.ScenarioFile;

    /// <summary>
    /// The members of an execution element in the older scenario format (before Version 2), which
    /// the editor reads and converts on load: its response id, the timer (on the element for
    /// frames, under Execute for handler elements), the execute count, the responses set when it
    /// executes and its list of responses. Each is optional, so files of the current format read
    /// and write as before; the elements follow the current ones in the sequence.
    /// </summary>
    public partial class ExecutionElementType
    {
        /// <summary>
        /// Each m_IsValid flag says whether its paired field holds a read or assigned value; while
        /// it is false the paired field keeps its reset default and the public getter throws rather
        /// than return it.
        /// </summary>
        protected bool m_IsValidId;
        protected string m_Id;
        protected bool m_IsValidExecuteCount;
        protected int m_ExecuteCount;
        /// <summary>
        /// These four child objects have no presence flag: null alone means the member is absent.
        /// </summary>
        protected ExecutionTimerType m_Timer;
        protected ExecuteType m_Execute;
        protected ExecuteSingleValueResponsesType m_SingleValueResponses;
        protected ExecutionResponsesType m_Responses;

        /// <summary>Called from Init: the older members start out absent.</summary>
        protected void InitOlderFormat()
        {
            // Resetting both value and flag here matches what the IsValid setters do on a flip, so
            // an absent member holds the same reset value however it became absent.
            m_Id = "";
            m_IsValidId = false;
            m_ExecuteCount = 0;
            m_IsValidExecuteCount = false;
            m_Timer = null;
            m_Execute = null;
            m_SingleValueResponses = null;
            m_Responses = null;
        }

        /// <summary>Called from Clone.</summary>
        protected void CloneOlderFormat(ExecutionElementType clone)
        {
            // Scalars are copied by value; each child object below is replaced by the result of
            // its own Clone rather than shared by reference with this element.
            clone.m_Id = m_Id;
            clone.m_IsValidId = m_IsValidId;
            clone.m_ExecuteCount = m_ExecuteCount;
            clone.m_IsValidExecuteCount = m_IsValidExecuteCount;
            // Setting null first keeps the clone's member absent when this one is absent, whatever
            // the passed-in clone held before.
            clone.m_Timer = null;
            if (m_Timer != null) clone.m_Timer = (ExecutionTimerType)m_Timer.Clone();
            clone.m_Execute = null;
            if (m_Execute != null) clone.m_Execute = (ExecuteType)m_Execute.Clone();
            clone.m_SingleValueResponses = null;
            if (m_SingleValueResponses != null) clone.m_SingleValueResponses = (ExecuteSingleValueResponsesType)m_SingleValueResponses.Clone();
            clone.m_Responses = null;
            if (m_Responses != null) clone.m_Responses = (ExecutionResponsesType)m_Responses.Clone();
        }

        /// <summary>
        /// The response id of the element (e.g. ARBITRARY, PAUSE), in the scenario namespace like
        /// the Id of a single value response.
        /// </summary>
        [AttributeInfoPrimitive(@"Id", @"http://www.zalrevel.com/Scenario", @"IsValidId", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.Preserve, @"", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string Id
        {
            // Reading an absent id throws LtInvalidStateException instead of returning the reset
            // value, so test IsValidId first or use IdEnum, which returns null in that case.
            get { if (!m_IsValidId) throw new LtInvalidStateException("The Property Id is not valid. Set IdValid = true"); return m_Id; }
            set
            {
                // The undo manager receives the old and new id before either field changes; while
                // the id is absent, the old value it gets is only the reset default.
                UndoManagerAccess.UndoManager.OnChanged(this, "Id", m_Id, value);
                m_IsValidId = true;
                m_Id = value;
                NotifyPropertyChanged("Id");
            }
        }
        public bool IsValidId
        {
            get { return m_IsValidId; }
            set
            {
                // Only a real change of the flag touches m_Id, and it clears the text either way;
                // setting true on a present id keeps it, and turning the flag on for an absent id
                // makes Id readable with the reset value. No undo step is recorded and no change
                // notice is raised here.
                if (value != m_IsValidId)
                {
                    m_Id = "";
                    m_IsValidId = value;
                }
            }
        }
        [AttributeInfoPrimitive(@"ExecuteCount", "", @"IsValidExecuteCount", Conversions.ConversionType.E_I4, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public int ExecuteCount
        {
            // As with Id, the getter cannot be used to test presence, since an absent count
            // throws.
            get { if (!m_IsValidExecuteCount) throw new LtInvalidStateException("The Property ExecuteCount is not valid. Set ExecuteCountValid = true"); return m_ExecuteCount; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "ExecuteCount", m_ExecuteCount, value);
                m_IsValidExecuteCount = true;
                m_ExecuteCount = value;
                NotifyPropertyChanged("ExecuteCount");
            }
        }
        public bool IsValidExecuteCount
        {
            get { return m_IsValidExecuteCount; }
            set
            {
                // A flip resets the count, so IsValidExecuteCount = false followed by true leaves
                // ExecuteCount at 0, not at its earlier value; like IsValidId, this records no
                // undo step and raises no notice.
                if (value != m_IsValidExecuteCount)
                {
                    m_ExecuteCount = 0;
                    m_IsValidExecuteCount = value;
                }
            }
        }
        /// <summary>The timer of a frame.</summary>
        [ElementInfoSeqClsOpt(@"Timer", "", XmlObjectBase.XmlElementType.cls, typeof(ExecutionTimerType))]
        public ExecutionTimerType Timer
        {
            get { return m_Timer; }
            set
            {
                // SetElementName gives the assigned timer the tag Timer, so a timer built with the
                // default constructor (tag TimerType) still writes as Timer here; the object
                // itself is stored, not a copy, so the caller and this element share it.
                UndoManagerAccess.UndoManager.OnChanged(this, "Timer", m_Timer, value);
                if (value == null) m_Timer = null;
                else
                {
                    SetElementName(value, "Timer");
                    m_Timer = value;
                }
                NotifyPropertyChanged("Timer");
            }
        }
        /// <summary>What a handler element does when it executes: its timer and responses.</summary>
        [ElementInfoSeqClsOpt(@"Execute", "", XmlObjectBase.XmlElementType.cls, typeof(ExecuteType))]
        public ExecuteType Execute
        {
            get { return m_Execute; }
            set
            {
                // Same order as Timer: undo record with the old object, rename to the Execute tag,
                // store, then notify; null clears the member.
                UndoManagerAccess.UndoManager.OnChanged(this, "Execute", m_Execute, value);
                if (value == null) m_Execute = null;
                else
                {
                    SetElementName(value, "Execute");
                    m_Execute = value;
                }
                NotifyPropertyChanged("Execute");
            }
        }
        /// <summary>The responses a frame sets when it executes.</summary>
        [ElementInfoSeqClsOpt(@"SingleValueResponses", "", XmlObjectBase.XmlElementType.cls, typeof(ExecuteSingleValueResponsesType))]
        public ExecuteSingleValueResponsesType SingleValueResponses
        {
            get { return m_SingleValueResponses; }
            set
            {
                // This sets only the frame's own list; GetSingleValueResponses still returns the
                // list under Execute whenever one is set there.
                UndoManagerAccess.UndoManager.OnChanged(this, "SingleValueResponses", m_SingleValueResponses, value);
                if (value == null) m_SingleValueResponses = null;
                else
                {
                    SetElementName(value, "SingleValueResponses");
                    m_SingleValueResponses = value;
                }
                NotifyPropertyChanged("SingleValueResponses");
            }
        }
        [ElementInfoSeqClsOpt(@"Responses", "", XmlObjectBase.XmlElementType.cls, typeof(ExecutionResponsesType))]
        public ExecutionResponsesType Responses
        {
            get { return m_Responses; }
            set
            {
                // The assigned list is renamed to Responses, and its items use the tag Response
                // given by the list type's constructor.
                UndoManagerAccess.UndoManager.OnChanged(this, "Responses", m_Responses, value);
                if (value == null) m_Responses = null;
                else
                {
                    SetElementName(value, "Responses");
                    m_Responses = value;
                }
                NotifyPropertyChanged("Responses");
            }
        }

        /// <summary>The response id as an enum value; null when the element has no id.</summary>
        public Enumerations.AllResponsesEnum? IdEnum()
        {
            // An absent id returns null without attempting a conversion; a present id is passed to
            // AllResponsesEnumFromString as its stored text.
            if (!m_IsValidId)
                return null;
            return Enumerations.AllResponsesEnumFromString(m_Id);
        }

        /// <summary>
        /// The responses set when the element executes: those under Execute for a handler element,
        /// else the frame's own; null when it has none.
        /// </summary>
        public ExecuteSingleValueResponsesType GetSingleValueResponses()
        {
            // Both null checks matter: an Execute without a list falls through to the frame's own
            // list. For example, a handler element whose Execute holds a list returns that list
            // even when the frame list is also set, while an element with no Execute returns its
            // own list, which may be null.
            if (m_Execute != null && m_Execute.SingleValueResponses != null)
                return m_Execute.SingleValueResponses;
            return m_SingleValueResponses;
        }
    }

    /// <summary>
    /// The timer of an execution element in the older format. TimerBehaviorStr holds the
    /// attribute's text as written, since older files use values (such as "stop_interrupt") that
    /// are no TimerBehaviorEnum value; TimerBehavior reads and writes it as the enum.
    /// </summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"TimerType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class ExecutionTimerType : XmlCommonBase
    {
        /// <summary>
        /// TimerBehaviorStr and TimerBehavior share this one text field; there is no separate enum
        /// field, so the stored text is what gets written back.
        /// </summary>
        protected bool m_IsValidTimerBehaviorStr;
        protected string m_TimerBehaviorStr;
        protected bool m_IsValidIsRestart;
        protected bool m_IsRestart;
        public ExecutionTimerType() { _elementName = @"TimerType"; Init(); }
        public ExecutionTimerType(string elementName) { _elementName = elementName; Init(); }
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            m_TimerBehaviorStr = "";
            m_IsValidTimerBehaviorStr = false;
            // Unlike TimerBehaviorStr, IsRestart starts present with false, so a new timer reads
            // IsRestart without throwing but throws on TimerBehaviorStr and TimerBehavior.
            m_IsRestart = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.E_collapse);
            m_IsValidIsRestart = true;
        }
        public override System.Object Clone()
        {
            // The constructor runs Init, then all four fields are overwritten, so the copy carries
            // this timer's flags and values rather than the Init defaults.
            ExecutionTimerType clone = new ExecutionTimerType(_elementName);
            clone.m_TimerBehaviorStr = m_TimerBehaviorStr;
            clone.m_IsValidTimerBehaviorStr = m_IsValidTimerBehaviorStr;
            clone.m_IsRestart = m_IsRestart;
            clone.m_IsValidIsRestart = m_IsValidIsRestart;
            return clone;
        }

        [AttributeInfoPrimitive(@"TimerBehavior", "", @"IsValidTimerBehaviorStr", Conversions.ConversionType.String, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string TimerBehaviorStr
        {
            get { if (!m_IsValidTimerBehaviorStr) throw new LtInvalidStateException("The Property TimerBehaviorStr is not valid. Set TimerBehaviorStrValid = true"); return m_TimerBehaviorStr; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "TimerBehaviorStr", m_TimerBehaviorStr, value);
                m_IsValidTimerBehaviorStr = true;
                m_TimerBehaviorStr = value;
                NotifyPropertyChanged("TimerBehaviorStr");
                // TimerBehavior is notified too because it is computed from this text, so views
                // bound to the enum refresh when the text changes.
                NotifyPropertyChanged("TimerBehavior");
            }
        }
        public bool IsValidTimerBehaviorStr
        {
            get { return m_IsValidTimerBehaviorStr; }
            set
            {
                if (value != m_IsValidTimerBehaviorStr)
                {
                    // A flip of the flag clears the stored text; setting the same value leaves it
                    // alone, and neither case records undo or raises a notice.
                    m_TimerBehaviorStr = "";
                    m_IsValidTimerBehaviorStr = value;
                }
            }
        }
        /// <summary>The same attribute as TimerBehaviorStr, as the enum.</summary>
        public Enumerations.TimerBehaviorEnum TimerBehavior
        {
            // This reads through TimerBehaviorStr, so an absent behavior throws
            // LtInvalidStateException here too.
            get { return Enumerations.TimerBehaviorEnumFromString(TimerBehaviorStr); }
            // Writing the enum goes through TimerBehaviorStr's setter, so the undo step is
            // recorded under TimerBehaviorStr with the old and new text, and both change notices
            // fire.
            set { TimerBehaviorStr = Enumerations.TimerBehaviorEnumToString(value); }
        }
        [AttributeInfoPrimitive(@"IsRestart", "", @"IsValidIsRestart", Conversions.ConversionType.E_Boolean, null, WhitespaceUtils.WhitespaceRule.E_collapse, @"", -1, -1, "", "", "", "", -1, -1, -1, @"false")]
        public bool IsRestart
        {
            get { if (!m_IsValidIsRestart) throw new LtInvalidStateException("The Property IsRestart is not valid. Set IsRestartValid = true"); return m_IsRestart; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "IsRestart", m_IsRestart, value);
                m_IsValidIsRestart = true;
                m_IsRestart = value;
                NotifyPropertyChanged("IsRestart");
            }
        }
        public bool IsValidIsRestart
        {
            get { return m_IsValidIsRestart; }
            set
            {
                if (value != m_IsValidIsRestart)
                {
                    // A flip resets the value to false, the same default Init sets; with the flag
                    // off, IsRestart throws even though its attribute declares a default of false.
                    m_IsRestart = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.E_collapse);
                    m_IsValidIsRestart = value;
                }
            }
        }
    }

    /// <summary>The Execute part of a handler element in the older format: its timer and the responses it sets.</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"ExecuteType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class ExecuteType : XmlCommonBase
    {
        protected ExecutionTimerType m_Timer;
        protected ExecuteSingleValueResponsesType m_SingleValueResponses;
        public ExecuteType() { _elementName = @"ExecuteType"; Init(); }
        public ExecuteType(string elementName) { _elementName = elementName; Init(); }
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            m_Timer = null;
            m_SingleValueResponses = null;
        }
        public override System.Object Clone()
        {
            // The copy keeps this object's tag, clones each child that is present and leaves
            // absent ones null.
            ExecuteType clone = new ExecuteType(_elementName);
            clone.m_Timer = null;
            if (m_Timer != null) clone.m_Timer = (ExecutionTimerType)m_Timer.Clone();
            clone.m_SingleValueResponses = null;
            if (m_SingleValueResponses != null) clone.m_SingleValueResponses = (ExecuteSingleValueResponsesType)m_SingleValueResponses.Clone();
            return clone;
        }

        [ElementInfoSeqClsOpt(@"Timer", "", XmlObjectBase.XmlElementType.cls, typeof(ExecutionTimerType))]
        public ExecutionTimerType Timer
        {
            get { return m_Timer; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Timer", m_Timer, value);
                if (value == null) m_Timer = null;
                else
                {
                    SetElementName(value, "Timer");
                    m_Timer = value;
                }
                NotifyPropertyChanged("Timer");
            }
        }
        [ElementInfoSeqClsOpt(@"SingleValueResponses", "", XmlObjectBase.XmlElementType.cls, typeof(ExecuteSingleValueResponsesType))]
        public ExecuteSingleValueResponsesType SingleValueResponses
        {
            get { return m_SingleValueResponses; }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "SingleValueResponses", m_SingleValueResponses, value);
                if (value == null) m_SingleValueResponses = null;
                else
                {
                    SetElementName(value, "SingleValueResponses");
                    m_SingleValueResponses = value;
                }
                NotifyPropertyChanged("SingleValueResponses");
            }
        }
    }

    /// <summary>The single value responses an element of the older format sets when it executes.</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"ExecuteSingleValueResponsesType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class ExecuteSingleValueResponsesType : ElementListType<SingleValueResponseType>
    {
        /// <summary>
        /// The default tag is the type name, which a parent's setter replaces through
        /// SetElementName; the second base argument is the tag of each item, SingleValueResponse.
        /// </summary>
        public ExecuteSingleValueResponsesType() : this(@"ExecuteSingleValueResponsesType") { }
        public ExecuteSingleValueResponsesType(string elementName) : base(elementName, "SingleValueResponse") { }

        [ElementInfoSeqClsCol(@"SingleValueResponse", "", XmlObjectBase.XmlElementType.cls)]
        public XmlObjectCollection<SingleValueResponseType> ExecuteSingleValueResponseType
        {
            // This returns the base class's item collection itself, not a copy, so adding or
            // removing through it changes this list; there is no setter to replace it.
            get { return m_Items; }
        }
    }

    /// <summary>The list of responses of an element in the older format.</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"ExecutionResponsesType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class ExecutionResponsesType : ElementListType<ExecutionResponseType>
    {
        public ExecutionResponsesType() : this(@"ExecutionResponsesType") { }
        /// <summary>
        /// Each item of this list uses the tag Response.
        /// </summary>
        public ExecutionResponsesType(string elementName) : base(elementName, "Response") { }

        [ElementInfoSeqClsCol(@"Response", "", XmlObjectBase.XmlElementType.cls)]
        public XmlObjectCollection<ExecutionResponseType> ResponseCol
        {
            // Like the list above, this is the live base collection, with no setter.
            get { return m_Items; }
        }
    }

    /// <summary>One response of an element in the older format: the single value responses it sets.</summary>
    [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.seqtype, XmlObjectBase.XmlElementType.cls, @"ExecutionResponseType", @"http://www.zalrevel.com/Scenario", true, false, false)]
    public class ExecutionResponseType : XmlCommonBase
    {
        protected SingleValueResponsesType m_SingleValueResponsesCol;
        public ExecutionResponseType() { _elementName = @"ExecutionResponseType"; Init(); }
        public ExecutionResponseType(string elementName) { _elementName = elementName; Init(); }
        protected override void Init()
        {
            Registration.iRegistrationIndicator = 0;
            m_SingleValueResponsesCol = null;
        }
        public override System.Object Clone()
        {
            // The responses list is cloned when present, and the copy's list stays null otherwise.
            ExecutionResponseType clone = new ExecutionResponseType(_elementName);
            clone.m_SingleValueResponsesCol = null;
            if (m_SingleValueResponsesCol != null) clone.m_SingleValueResponsesCol = (SingleValueResponsesType)m_SingleValueResponsesCol.Clone();
            return clone;
        }

        [ElementInfoSeqClsOpt(@"SingleValueResponses", "", XmlObjectBase.XmlElementType.cls, typeof(SingleValueResponsesType))]
        public SingleValueResponsesType SingleValueResponsesCol
        {
            get { return m_SingleValueResponsesCol; }
            set
            {
                // Undo and change notices use the property name SingleValueResponsesCol, while the
                // assigned list is renamed to the tag SingleValueResponses for writing.
                UndoManagerAccess.UndoManager.OnChanged(this, "SingleValueResponsesCol", m_SingleValueResponsesCol, value);
                if (value == null) m_SingleValueResponsesCol = null;
                else
                {
                    SetElementName(value, "SingleValueResponses");
                    m_SingleValueResponsesCol = value;
                }
                NotifyPropertyChanged("SingleValueResponsesCol");
            }
        }
    }
}
