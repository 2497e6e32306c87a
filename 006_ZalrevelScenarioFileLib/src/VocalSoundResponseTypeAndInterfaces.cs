/*
 * Holds one vocal sound response read from or written to a scenario XML document, and declares the
 * interfaces that the scenario types and an undo manager implement. Each optional value in the
 * class is kept as a pair: a field and an IsValid flag. The getter throws LtInvalidStateException
 * while the flag is false. The setter first reports the old and new value to the shared undo
 * manager, then marks the value valid, stores it and raises a property-changed notification. Init
 * sets the same defaults the attributes declare and leaves only FileName unset. Clone copies every
 * pair into a new instance with the same element name.
 */
using LiquidTechnologies.Runtime;
using Zalrevel.ScenarioFile;
using Zalrevel.ScenarioFileLib;
namespace Zalrevel.ScenarioFileLib
{
    /// <summary>
    /// Maps the class to a sequence element named VocalSoundResponseType in the scenario namespace
    /// for the LiquidTechnologies runtime.
    /// </summary>
    [XmlObjectInfoAttribute(XmlObjectBase.XmlElementGroupType.Sequence, XmlObjectBase.XmlElementType.Element, "VocalSoundResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class VocalSoundResponseType : XmlCommonBase, IResponseType, XmlObjectInterface, System.ICloneable
    {
        /// <summary>
        /// Each m_IsValidX flag says whether the matching m_X field holds a value; while it is
        /// false, the public property getter throws instead of returning the field.
        /// </summary>
        protected bool m_IsValidDelay_Seconds;
        protected uint m_Delay_Seconds;
        protected bool m_IsValidFileName;
        protected string m_FileName;
        /// <summary>
        /// Repeat has no validity flag, so it can always be read and starts at 0.
        /// </summary>
        protected int m_Repeat;
        protected bool m_IsValidInterval_Seconds;
        protected uint m_Interval_Seconds;
        protected bool m_IsValidVolume_Percent;
        protected uint m_Volume_Percent;
        protected bool m_IsValidQueue;
        protected bool m_Queue;
        protected bool m_IsValidClearQueue;
        protected bool m_ClearQueue;
        public VocalSoundResponseType()
        {
            // By default the type name doubles as the element name.
            _elementName = "VocalSoundResponseType";
            Init();
        }
        public VocalSoundResponseType(string elementName)
        {
            // Lets the same type appear under another element name; Clone passes this name on so a
            // copy serializes the same way.
            _elementName = elementName;
            Init();
        }
        protected override void Init()
        {
            // Writes 0 to Registration.iRegistrationIndicator every time an instance is
            // initialised.
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Each default is parsed from the same string that the property's attribute declares
            // as its default ("0", "100", "false"), so a fresh object matches what the schema
            // implies.
            m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidDelay_Seconds = true;
            m_FileName = "";
            // FileName has no default, so on a new object reading FileName throws until it is
            // assigned.
            m_IsValidFileName = false;
            m_Repeat = 0;
            m_Interval_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidInterval_Seconds = true;
            m_Volume_Percent = Conversions.ui4FromString("100", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidVolume_Percent = true;
            m_Queue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidQueue = true;
            m_ClearQueue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
            m_IsValidClearQueue = true;
        }
        public override object Clone()
        {
            // The constructor runs Init, and then every field is overwritten directly. Because the
            // setters are bypassed, cloning records nothing with the undo manager and raises no
            // notifications. The FileName string reference is shared, which is harmless because
            // strings are immutable.
            VocalSoundResponseType newObj = new VocalSoundResponseType(_elementName);
            newObj.m_Delay_Seconds = m_Delay_Seconds;
            newObj.m_IsValidDelay_Seconds = m_IsValidDelay_Seconds;
            newObj.m_FileName = m_FileName;
            newObj.m_IsValidFileName = m_IsValidFileName;
            newObj.m_Repeat = m_Repeat;
            newObj.m_Interval_Seconds = m_Interval_Seconds;
            newObj.m_IsValidInterval_Seconds = m_IsValidInterval_Seconds;
            newObj.m_Volume_Percent = m_Volume_Percent;
            newObj.m_IsValidVolume_Percent = m_IsValidVolume_Percent;
            newObj.m_Queue = m_Queue;
            newObj.m_IsValidQueue = m_IsValidQueue;
            newObj.m_ClearQueue = m_ClearQueue;
            newObj.m_IsValidClearQueue = m_IsValidClearQueue;
            return newObj;
        }
        protected override string TargetNamespace
        {
            get
            {
                return "http://www.zalrevel.com/Scenario";
            }
        }
        /// <summary>
        /// Ties the property to the XML name Delay_Seconds, its validity property, unsigned 32-bit
        /// conversion, collapsed whitespace and the default "0".
        /// </summary>
        [AttributeInfoPrimitiveAttribute("Delay_Seconds", "", "IsValidDelay_Seconds", LiquidTechnologies.Runtime.Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, "0")]
        public uint Delay_Seconds
        {
            get {
                // Reading an unset value is treated as an error rather than returning the stored
                // default.
                if ((m_IsValidDelay_Seconds == false))
                    throw new LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
                return m_Delay_Seconds; 
            }
            set{ 
                // Called before the field changes so the undo manager receives the previous value;
                // moving it below the assignment would record the new value as both old and new.
                UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", m_Delay_Seconds, value); 
                m_IsValidDelay_Seconds = true;
                m_Delay_Seconds = value;
                // Raised after the store, so handlers that read the property see the new value.
                NotifyPropertyChanged("Delay_Seconds");
            }
        }

        public bool IsValidDelay_Seconds
        {
            get { return m_IsValidDelay_Seconds; }
            set
            {
                // Acts only on a real change, and either way resets the stored value to 0. For
                // example, with Delay_Seconds at 5, setting the flag false stores 0; setting it
                // true again makes Delay_Seconds read 0, not 5. No undo record or notification is
                // produced here.
                if ((value != m_IsValidDelay_Seconds))
                {
                    m_Delay_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
                    m_IsValidDelay_Seconds = value;
                }
            }
        }

        /// <summary>
        /// FileName keeps its whitespace (Preserve rule) and declares no default.
        /// </summary>
        [AttributeInfoPrimitiveAttribute("FileName", "", "IsValidFileName", LiquidTechnologies.Runtime.Conversions.ConversionType.type_string, null, WhitespaceUtils.WhitespaceRule.Preserve, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, null)]
        public string FileName
        {
            get {
                if ((m_IsValidFileName == false))
                    throw new LtInvalidStateException("The Property FileName is not valid. Set FileNameValid = true");
                return m_FileName; 
            }
            set{ 
                // The undo manager gets the raw incoming value; the whitespace rule is applied to
                // it only afterwards.
                UndoManagerAccess.UndoManager.OnChanged(this, "FileName", m_FileName, value); 
                value = WhitespaceUtils.Preserve(value);
                m_IsValidFileName = true;
                m_FileName = value;
                NotifyPropertyChanged("FileName");
            }
        }

        public bool IsValidFileName
        {
            get { return m_IsValidFileName; }
            set
            {
                if ((value != m_IsValidFileName))
                {
                    // Clearing or restoring the flag always empties the name, so a restored
                    // FileName reads "".
                    m_FileName = "";
                    m_IsValidFileName = value;
                }
            }
        }

        /// <summary>
        /// Unlike the other properties, this attribute names no validity property and gives no
        /// default, matching the missing flag.
        /// </summary>
        [AttributeInfoPrimitiveAttribute("Repeat", "", LiquidTechnologies.Runtime.Conversions.ConversionType.type_i4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, null)]
        public int Repeat
        {
            get { return m_Repeat; }
            set{ 
                // Every assignment is reported, even one that repeats the current value.
                UndoManagerAccess.UndoManager.OnChanged(this, "Repeat", m_Repeat, value); 
                m_Repeat = value;
                NotifyPropertyChanged("Repeat");
            }
        }

        [AttributeInfoPrimitiveAttribute("Interval_Seconds", "", "IsValidInterval_Seconds", LiquidTechnologies.Runtime.Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, "0")]
        public uint Interval_Seconds
        {
            get {
                if ((m_IsValidInterval_Seconds == false))
                    throw new LtInvalidStateException("The Property Interval_Seconds is not valid. Set Interval_SecondsValid = true");
                return m_Interval_Seconds; 
            }
            set{ 
                UndoManagerAccess.UndoManager.OnChanged(this, "Interval_Seconds", m_Interval_Seconds, value); 
                m_IsValidInterval_Seconds = true;
                m_Interval_Seconds = value;
                NotifyPropertyChanged("Interval_Seconds");
            }
        }

        public bool IsValidInterval_Seconds
        {
            get { return m_IsValidInterval_Seconds; }
            set
            {
                // Like Delay_Seconds, a change of flag resets the interval to 0.
                if ((value != m_IsValidInterval_Seconds))
                {
                    m_Interval_Seconds = Conversions.ui4FromString("0", WhitespaceUtils.WhitespaceRule.Collapse);
                    m_IsValidInterval_Seconds = value;
                }
            }
        }

        [AttributeInfoPrimitiveAttribute("Volume_Percent", "", "IsValidVolume_Percent", LiquidTechnologies.Runtime.Conversions.ConversionType.type_ui4, null, WhitespaceUtils.WhitespaceRule.Collapse, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, "100")]
        public uint Volume_Percent
        {
            get {
                if ((m_IsValidVolume_Percent == false))
                    throw new LtInvalidStateException("The Property Volume_Percent is not valid. Set Volume_PercentValid = true");
                return m_Volume_Percent; 
            }
            set{ 
                // The stored value is not checked against 100, so values above 100 are accepted.
                UndoManagerAccess.UndoManager.OnChanged(this, "Volume_Percent", m_Volume_Percent, value); 
                m_IsValidVolume_Percent = true;
                m_Volume_Percent = value;
                NotifyPropertyChanged("Volume_Percent");
            }
        }

        public bool IsValidVolume_Percent
        {
            get { return m_IsValidVolume_Percent; }
            set
            {
                if ((value != m_IsValidVolume_Percent))
                {
                    // Unlike the time values, the reset value here is 100. For example, after
                    // Volume_Percent = 40, setting the flag false and then true makes it read 100.
                    m_Volume_Percent = Conversions.ui4FromString("100", WhitespaceUtils.WhitespaceRule.Collapse);
                    m_IsValidVolume_Percent = value;
                }
            }
        }

        [AttributeInfoPrimitiveAttribute("Queue", "", "IsValidQueue", LiquidTechnologies.Runtime.Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, "false")]
        public bool Queue
        {
            get {
                if ((m_IsValidQueue == false))
                    throw new LtInvalidStateException("The Property Queue is not valid. Set QueueValid = true");
                return m_Queue; 
            }
            set{ 
                UndoManagerAccess.UndoManager.OnChanged(this, "Queue", m_Queue, value); 
                m_IsValidQueue = true;
                m_Queue = value;
                NotifyPropertyChanged("Queue");
            }
        }

        public bool IsValidQueue
        {
            get { return m_IsValidQueue; }
            set
            {
                if ((value != m_IsValidQueue))
                {
                    // Toggling the flag resets Queue to false.
                    m_Queue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
                    m_IsValidQueue = value;
                }
            }
        }

        [AttributeInfoPrimitiveAttribute("ClearQueue", "", "IsValidClearQueue", LiquidTechnologies.Runtime.Conversions.ConversionType.type_boolean, null, WhitespaceUtils.WhitespaceRule.Collapse, "", - 1, - 1, "", "", "", "", - 1, - 1, - 1, "false")]
        public bool ClearQueue
        {
            get {
                if ((m_IsValidClearQueue == false))
                    throw new LtInvalidStateException("The Property ClearQueue is not valid. Set ClearQueueValid = true");
                return m_ClearQueue; 
            }
            set{ 
                UndoManagerAccess.UndoManager.OnChanged(this, "ClearQueue", m_ClearQueue, value); 
                m_IsValidClearQueue = true;
                m_ClearQueue = value;
                NotifyPropertyChanged("ClearQueue");
            }
        }

        public bool IsValidClearQueue
        {
            get { return m_IsValidClearQueue; }
            set
            {
                if ((value != m_IsValidClearQueue))
                {
                    // Toggling the flag resets ClearQueue to false.
                    m_ClearQueue = Conversions.booleanFromString("false", WhitespaceUtils.WhitespaceRule.Collapse);
                    m_IsValidClearQueue = value;
                }
            }
        }

        public override string Namespace
        {
            get
            {
                // Returns the same namespace string as TargetNamespace.
                return "http://www.zalrevel.com/Scenario";
            }
        }

        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase()
        {
            // The object is its own XML base, so callers working through XmlObjectInterface reach
            // these same fields.
            return this;
        }
    }
}

namespace Zalrevel.ScenarioFileLib
{
  /// <summary>
  /// Shared shape of conditions: a transition with an optional next execution element storage id, a
  /// description, and the response group run for the condition.
  /// </summary>
  public interface IConditionType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable
  {
    Enumerations.TransitionEnum Transition { get; set; }
    bool IsValidTransition { get; set; }
    uint NextExecutionElementStorageId { get; set; }
    bool IsValidNextExecutionElementStorageId { get; set; }
    TranslatableStringType Description { get; set; }
    ResponseGroupType Response { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  /// <summary>
  /// Adds the id being tested, when it counts as true, how long it must stay true, and an optional
  /// timeout with its type and timer id.
  /// </summary>
  public interface ISimpleConditionType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, IConditionType
  {
    string IdToTest { get; set; }
    Enumerations.TrueWhenEnum TrueWhen { get; set; }
    uint MustBeTrueFor_Seconds { get; set; }
    bool IsValidMustBeTrueFor_Seconds { get; set; }
    uint Timeout_Seconds { get; set; }
    bool IsValidTimeout_Seconds { get; set; }
    Enumerations.TimeoutEnum TypeOfTimeout { get; set; }
    bool IsValidTypeOfTimeout { get; set; }
    string TimerId { get; set; }
    bool IsValidTimerId { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  /// <summary>
  /// A simple condition with an optional route id on top.
  /// </summary>
  public interface IDrugConditionType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, ISimpleConditionType, IConditionType
  {
    string RouteEnumId { get; set; }
    bool IsValidRouteEnumId { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  /// <summary>
  /// VocalSoundResponseType satisfies this through its Delay_Seconds pair, so code holding an
  /// IResponseType sees the same throw-while-invalid behaviour.
  /// </summary>
  public interface IResponseType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable
  {
    uint Delay_Seconds { get; set; }
    bool IsValidDelay_Seconds { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  /// <summary>
  /// An event that is also a view item, with an optional filter tag, unit and display options and
  /// an associated unset event.
  /// </summary>
  public interface IValueEventType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, IEventType, IViewItemType
  {
    string FilterTag { get; set; }
    bool IsValidFilterTag { get; set; }
    bool AllowReportWithoutValue { get; set; }
    bool IsValidAllowReportWithoutValue { get; set; }
    bool ShowAsSimple { get; set; }
    bool IsValidShowAsSimple { get; set; }
    string Unit { get; set; }
    bool IsValidUnit { get; set; }
    UnsetEventType UnsetEvent { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  public interface IEventType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable, IViewItemType
  {
    /// <summary>
    /// Log text is a TranslatableStringType rather than a plain string.
    /// </summary>
    TranslatableStringType LogMessage { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  /// <summary>
  /// Base shape for displayed items: a required Id, optional alias, language, description, key and
  /// media settings, and nested keyword, role and instructor data.
  /// </summary>
  public interface IViewItemType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable
  {
    string Id { get; set; }
    string Alias { get; set; }
    bool IsValidAlias { get; set; }
    string Lang { get; set; }
    bool IsValidLang { get; set; }
    string Description { get; set; }
    bool IsValidDescription { get; set; }
    uint Key { get; set; }
    bool IsValidKey { get; set; }
    string MediaFileName { get; set; }
    bool IsValidMediaFileName { get; set; }
    uint MediaHeight { get; set; }
    bool IsValidMediaHeight { get; set; }
    uint MediaWidth { get; set; }
    bool IsValidMediaWidth { get; set; }
    KeywordsType Keywords { get; set; }
    RolesType Roles { get; set; }
    InstructorPropertiesType InstructorProperties { get; set; }
  }
}

namespace Zalrevel.ScenarioFileLib
{
  public interface IExecutionElementsType : LiquidTechnologies.Runtime.XmlObjectInterface, System.ICloneable
  {
    /// <summary>
    /// Read-only property; callers change the collection's contents rather than replacing the
    /// collection.
    /// </summary>
    Zalrevel.ScenarioFile.XmlObjectCollection<ExecutionElementType> ExecutionElementCol { get; }
  }
}
namespace Zalrevel.ScenarioFileLib
{
  using System;
  using System.Collections.Specialized;

  /// <summary>
  /// Every property setter in VocalSoundResponseType reports to an instance of this through
  /// UndoManagerAccess.UndoManager.
  /// </summary>
  public interface IUndoManager
  {
    event Action<string> PropertyChanged;
    bool CanUndo { get; }
    bool CanRedo { get; }

    /// <summary>
    /// PushIgnore, PopIgnore, ClearIgnore and IgnoreCount form one group; the interface leaves
    /// their effect on recording to the implementation.
    /// </summary>
    void PushIgnore();

    void PopIgnore();

    void Undo();

    void Redo();

    /// <summary>
    /// The setters above pass the field value from before the assignment as oldValue and the
    /// incoming value as newValue.
    /// </summary>
    void OnChanged(object instance, string propertyName, object oldValue, object newValue);

    void OnCollectionChanged(object instance, string propertyName, object collection, NotifyCollectionChangedEventArgs e);

    /// <summary>
    /// Returns IDisposable, so a batch can be scoped with a using block and closed on Dispose.
    /// </summary>
    IDisposable CreateBatch(string description);

    void ClearIgnore();

    void Clear();

    int IgnoreCount { get; }
    event Action Changed;

    /// <summary>
    /// Exposes the undo and redo stacks as strings.
    /// </summary>
    string GetUndoStack();

    string GetRedoStack();
  }
}
