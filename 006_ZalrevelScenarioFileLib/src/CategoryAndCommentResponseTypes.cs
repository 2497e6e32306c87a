/*
 * Three classes bind parts of a scenario XML document to objects: a category with its display name
 * and view items, a wrapper holding a list of comment responses, and a single comment response.
 * Each XML attribute is stored as a value paired with a validity flag. Its getter throws while the
 * flag is false, and its setter reports the old and new values to the undo manager, sets the flag
 * and value, then raises a property-changed notice. Child elements are held as objects or as
 * collections that `Init` creates; `Clone` builds a fresh instance and deep-copies each child into
 * it. Every `Init` also writes the shared static `Registration.iRegistrationIndicator`.
 */
namespace Zalrevel.ScenarioFileLib
{
    /// <summary>
    /// Binds `CategoryType` to the element of that name in the scenario namespace, which
    /// `TargetNamespace` and `Namespace` also return.
    /// </summary>
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.eNone, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, "CategoryType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class CategoryType : Zalrevel.ScenarioFile.XmlCommonBase
    {
        /// <summary>
        /// Both constructors set `_elementName` and then call `Init`, so every instance starts from
        /// the same defaults. The string overload lets a parent give the element the tag it uses in
        /// that position.
        /// </summary>
        public CategoryType()
        {
            _elementName = "CategoryType";
            Init();
        }
        public CategoryType(string elementName) { _elementName = elementName; Init(); }
        /// <summary>
        /// Resets every field. The three attributes start invalid with empty or zero values, and
        /// the mandatory `DisplayName` is created at once under the tag "DisplayName". `ViewItems`
        /// starts as an empty collection, and the optional `ReporterRoleIds` starts null.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_IconId = "";
            this.m_IsValidIconId = false;
            this.m_Key = ((uint)(0));
            this.m_IsValidKey = false;
            this.m_ColorIndex = ((uint)(0));
            this.m_IsValidColorIndex = false;
            this.m_DisplayName = new TranslatableStringType("DisplayName");
            this.m_ViewItemsCol = new Zalrevel.ScenarioFile.XmlObjectCollection<ViewItemsType>("ViewItems", "", 0, -1, false);
            this.m_ReporterRoleIds = null;
        }
        /// <summary>
        /// Deep copy. Attribute values are copied together with their validity flags, and each
        /// child object is cloned rather than shared, so editing the copy never touches this
        /// instance.
        /// </summary>
        public override object Clone()
        {
            CategoryType clonedObject = new CategoryType(_elementName);
            clonedObject.m_IconId = this.m_IconId;
            clonedObject.m_IsValidIconId = this.m_IsValidIconId;
            clonedObject.m_Key = this.m_Key;
            clonedObject.m_IsValidKey = this.m_IsValidKey;
            clonedObject.m_ColorIndex = this.m_ColorIndex;
            clonedObject.m_IsValidColorIndex = this.m_IsValidColorIndex;
            // The new instance's `Init` already created a fresh `DisplayName`. Clearing it here
            // makes the copy hold null exactly when the source does, and otherwise the line below
            // replaces it with a clone.
            clonedObject.m_DisplayName = null;
            if (m_DisplayName != null) clonedObject.m_DisplayName = (TranslatableStringType)((LiquidTechnologies.Runtime.XmlObjectBase)this.m_DisplayName).Clone();
            // The target collection was created empty by the clone's `Init`, so adding each cloned
            // item reproduces the source list without duplicates.
            foreach (ViewItemsType item in m_ViewItemsCol) clonedObject.m_ViewItemsCol.Add((ViewItemsType)((LiquidTechnologies.Runtime.XmlObjectBase)item).Clone());
            clonedObject.m_ReporterRoleIds = null;
            if (m_ReporterRoleIds != null) clonedObject.m_ReporterRoleIds = (ReporterRoleIdsType)((LiquidTechnologies.Runtime.XmlObjectBase)this.m_ReporterRoleIds).Clone();
            return clonedObject;
        }
        protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }
        /// <summary>
        /// Each `m_IsValid…` flag records whether its attribute is present. While it is false, the
        /// paired value field holds only the reset default and its getter throws.
        /// </summary>
        protected bool m_IsValidIconId;
        protected string m_IconId;
        protected bool m_IsValidKey;
        protected uint m_Key;
        protected bool m_IsValidColorIndex;
        protected uint m_ColorIndex;
        protected TranslatableStringType m_DisplayName;
        protected Zalrevel.ScenarioFile.XmlObjectCollection<ViewItemsType> m_ViewItemsCol;
        protected ReporterRoleIdsType m_ReporterRoleIds;

        /// <summary>
        /// Maps `IconId` to a string attribute whose whitespace is preserved, and names
        /// `IsValidIconId` as its presence flag.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("IconId", "", "IsValidIconId", LiquidTechnologies.Runtime.Conversions.ConversionType.eString, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.ePreserve, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public string IconId
        {
            get
            {
                // Read `IsValidIconId` first when the attribute may be absent, because a fresh
                // `CategoryType` has no `IconId` until one is assigned.
                if (!this.m_IsValidIconId) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property IconId is not valid. Set IconIdValid = true");
                return this.m_IconId;
            }
            set
            {
                // The undo manager is told before any field changes, so it receives the previous
                // value while that value still exists.
                UndoManagerAccess.UndoManager.OnChanged(this, "IconId", this.m_IconId, value);
                // Applies the preserve whitespace rule that the attribute declares, before the
                // value is stored.
                value = LiquidTechnologies.Runtime.WhitespaceUtils.Preserve(value);
                this.m_IsValidIconId = true;
                this.m_IconId = value;
                NotifyPropertyChanged("IconId");
            }
        }
        public bool IsValidIconId
        {
            get { return this.m_IsValidIconId; }
            // Acts only when the flag actually changes, and in either direction it resets
            // `m_IconId` to "". Setting the flag to true without assigning `IconId` therefore
            // exposes an empty string. This path makes no undo or property-changed call.
            set { if (value != this.m_IsValidIconId) { this.m_IconId = ""; this.m_IsValidIconId = value; } }
        }
        /// <summary>
        /// `Key` is an unsigned int attribute read with the collapse whitespace rule. It is absent
        /// until it is assigned.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Key", "", "IsValidKey", LiquidTechnologies.Runtime.Conversions.ConversionType.eUnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint Key
        {
            get
            {
                if (!this.m_IsValidKey) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Key is not valid. Set KeyValid = true");
                return this.m_Key;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Key", this.m_Key, value);
                this.m_IsValidKey = true;
                this.m_Key = value;
                NotifyPropertyChanged("Key");
            }
        }
        public bool IsValidKey
        {
            get { return this.m_IsValidKey; }
            // Example: after `Key` = 5, setting `IsValidKey` to false zeroes the value, so setting
            // it back to true makes `Key` read 0, not 5.
            set { if (value != this.m_IsValidKey) { this.m_Key = 0; this.m_IsValidKey = value; } }
        }
        /// <summary>
        /// `ColorIndex` follows the same unsigned-int pattern as `Key`, including the reset to 0
        /// when its flag changes.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("ColorIndex", "", "IsValidColorIndex", LiquidTechnologies.Runtime.Conversions.ConversionType.eUnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, null)]
        public uint ColorIndex
        {
            get
            {
                if (!this.m_IsValidColorIndex) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property ColorIndex is not valid. Set ColorIndexValid = true");
                return this.m_ColorIndex;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "ColorIndex", this.m_ColorIndex, value);
                this.m_IsValidColorIndex = true;
                this.m_ColorIndex = value;
                NotifyPropertyChanged("ColorIndex");
            }
        }
        public bool IsValidColorIndex
        {
            get { return this.m_IsValidColorIndex; }
            set { if (value != this.m_IsValidColorIndex) { this.m_ColorIndex = 0; this.m_IsValidColorIndex = value; } }
        }
        /// <summary>
        /// `DisplayName` is a mandatory child element. `Init` always creates one, so the getter
        /// needs no validity check.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsMndAttribute("DisplayName", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, typeof(TranslatableStringType), false)]
        public TranslatableStringType DisplayName
        {
            get { return this.m_DisplayName; }
            // Reports to the undo manager, calls `Throw_IfPropertyIsNull`, and passes a non-null
            // value to `SetElementName` with "DisplayName" so it takes this slot's tag before it
            // is stored.
            set { UndoManagerAccess.UndoManager.OnChanged(this, "DisplayName", this.m_DisplayName, value); Throw_IfPropertyIsNull(value, "DisplayName"); if (value != null) { SetElementName(value, "DisplayName"); } m_DisplayName = value; NotifyPropertyChanged("DisplayName"); }
        }

        /// <summary>
        /// Read-only, so callers edit the list in place and cannot replace it. `Init` and `Clone`
        /// rely on this being the same collection instance.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsColAttribute("ViewItems", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<ViewItemsType> ViewItemsCol { get { return m_ViewItemsCol; } }
        /// <summary>
        /// `ReporterRoleIds` is an optional child element. Null means it is absent.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("ReporterRoleIds", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, typeof(ReporterRoleIdsType))]
        public ReporterRoleIdsType ReporterRoleIds
        {
            get { return this.m_ReporterRoleIds; }
            // Assigning null clears the element. A non-null value is given the tag
            // "ReporterRoleIds" before it is stored, and both paths notify the undo manager first.
            set { UndoManagerAccess.UndoManager.OnChanged(this, "ReporterRoleIds", this.m_ReporterRoleIds, value); if (value == null) { m_ReporterRoleIds = null; } else { SetElementName(value, "ReporterRoleIds"); m_ReporterRoleIds = value; } NotifyPropertyChanged("ReporterRoleIds"); }
        }
        /// <summary>
        /// Returns the same namespace string as `TargetNamespace`.
        /// </summary>
        public override System.String Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() { return this; }
    }
    /// <summary>
    /// A wrapper element whose only content is the list of `CommentResponse` children.
    /// </summary>
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.eNone, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, "CommentResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
    public class CommentResponsesType : Zalrevel.ScenarioFile.XmlCommonBase
    {
        public CommentResponsesType()
        {
            _elementName = "CommentResponsesType";
            Init();
        }
        public CommentResponsesType(string elementName) { _elementName = elementName; Init(); }
        /// <summary>
        /// Creates the `CommentResponse` collection empty. It passes 1 as the first numeric
        /// argument, where `ViewItems` in `CategoryType` passes 0.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            this.m_CommentResponseCol = new Zalrevel.ScenarioFile.XmlObjectCollection<CommentResponseType>("CommentResponse", "", 1, -1, false);
        }
        /// <summary>
        /// Clones each response into the collection that the new instance's `Init` created empty,
        /// so the copy shares no children with this one.
        /// </summary>
        public override object Clone()
        {
            CommentResponsesType clonedObject = new CommentResponsesType(_elementName);
            foreach (CommentResponseType item in m_CommentResponseCol) clonedObject.m_CommentResponseCol.Add((CommentResponseType)((LiquidTechnologies.Runtime.XmlObjectBase)item).Clone());
            return clonedObject;
        }
        protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }
        protected Zalrevel.ScenarioFile.XmlObjectCollection<CommentResponseType> m_CommentResponseCol;

        /// <summary>
        /// Read-only, so responses are added or removed through the returned collection.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsColAttribute("CommentResponse", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement)]
        public Zalrevel.ScenarioFile.XmlObjectCollection<CommentResponseType> CommentResponseCol { get { return m_CommentResponseCol; } }
        public override System.String Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() { return this; }
    }
    /// <summary>
    /// A single comment response, and the only one of the three classes that implements
    /// `IResponseType`.
    /// </summary>
    [LiquidTechnologies.Runtime.XmlObjectInfoAttribute(LiquidTechnologies.Runtime.XmlObjectBase.XmlElementGroupType.eNone, LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, "CommentResponseType", "http://www.zalrevel.com/Scenario", true, true, false)]
    public class CommentResponseType : Zalrevel.ScenarioFile.XmlCommonBase, IResponseType
    {
        public CommentResponseType()
        {
            _elementName = "CommentResponseType";
            Init();
        }
        public CommentResponseType(string elementName) { _elementName = elementName; Init(); }
        /// <summary>
        /// Unlike `CategoryType`, both attributes start valid with their declared defaults, so
        /// their getters do not throw on a new object. The three optional text elements start null.
        /// </summary>
        protected override void Init()
        {
            Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
            // Gets 0 by parsing the string "0" with the collapse rule, which matches the default
            // that the `Delay_Seconds` attribute declares.
            this.m_Delay_Seconds = ((uint)(LiquidTechnologies.Runtime.Conversions.ui4FromString("0", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eCollapse)));
            this.m_IsValidDelay_Seconds = true;
            this.m_CommentType = Enumerations.CorrectnessEnum.NOT_APPLICABLE;
            this.m_IsValidCommentType = true;
            this.m_Comment = null;
            this.m_Grade = null;
            this.m_GradeLogMessage = null;
        }
        public override object Clone()
        {
            // The clone's `Init` already marks both attributes valid, but the flags are still
            // copied, so a source whose attribute was cleared stays cleared in the copy.
            CommentResponseType clonedObject = new CommentResponseType(_elementName);
            clonedObject.m_Delay_Seconds = this.m_Delay_Seconds;
            clonedObject.m_IsValidDelay_Seconds = this.m_IsValidDelay_Seconds;
            clonedObject.m_CommentType = this.m_CommentType;
            clonedObject.m_IsValidCommentType = this.m_IsValidCommentType;
            clonedObject.m_Comment = null;
            if (m_Comment != null) clonedObject.m_Comment = (TranslatableStringType)((LiquidTechnologies.Runtime.XmlObjectBase)this.m_Comment).Clone();
            clonedObject.m_Grade = null;
            if (m_Grade != null) clonedObject.m_Grade = (TranslatableStringType)((LiquidTechnologies.Runtime.XmlObjectBase)this.m_Grade).Clone();
            clonedObject.m_GradeLogMessage = null;
            if (m_GradeLogMessage != null) clonedObject.m_GradeLogMessage = (TranslatableStringType)((LiquidTechnologies.Runtime.XmlObjectBase)this.m_GradeLogMessage).Clone();
            return clonedObject;
        }
        protected override string TargetNamespace { get { return "http://www.zalrevel.com/Scenario"; } }
        protected bool m_IsValidDelay_Seconds;
        protected uint m_Delay_Seconds;
        protected Enumerations.CorrectnessEnum m_CommentType;
        protected bool m_IsValidCommentType;
        protected TranslatableStringType m_Comment;
        protected TranslatableStringType m_Grade;
        protected TranslatableStringType m_GradeLogMessage;

        /// <summary>
        /// Declares "0" as the attribute's default value, which `Init` and the flag reset
        /// reproduce.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoPrimitiveAttribute("Delay_Seconds", "", "IsValidDelay_Seconds", LiquidTechnologies.Runtime.Conversions.ConversionType.eUnsignedInt, null, LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eCollapse, "", -1, -1, "", "", "", "", -1, -1, -1, "0")]
        public uint Delay_Seconds
        {
            get
            {
                // Only reachable after `IsValidDelay_Seconds` has been set to false, because
                // `Init` starts the flag as true.
                if (!this.m_IsValidDelay_Seconds) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property Delay_Seconds is not valid. Set Delay_SecondsValid = true");
                return this.m_Delay_Seconds;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "Delay_Seconds", this.m_Delay_Seconds, value);
                this.m_IsValidDelay_Seconds = true;
                this.m_Delay_Seconds = value;
                NotifyPropertyChanged("Delay_Seconds");
            }
        }
        public bool IsValidDelay_Seconds
        {
            get { return this.m_IsValidDelay_Seconds; }
            // On any change of the flag, the value returns to the parsed default 0. Clearing and
            // then re-enabling the flag therefore loses an earlier delay, for example 30 becomes
            // 0.
            set { if (value != this.m_IsValidDelay_Seconds) { this.m_Delay_Seconds = ((uint)(LiquidTechnologies.Runtime.Conversions.ui4FromString("0", LiquidTechnologies.Runtime.WhitespaceUtils.WhitespaceRule.eCollapse))); this.m_IsValidDelay_Seconds = value; } }
        }
        /// <summary>
        /// Converts the enum to and from XML text through `Enumerations.CorrectnessEnumFromString`
        /// and `CorrectnessEnumToString`, with `NOT_APPLICABLE` as the declared default.
        /// </summary>
        [LiquidTechnologies.Runtime.AttributeInfoEnumAttribute("CommentType", "", "IsValidCommentType", typeof(Enumerations), "CorrectnessEnumFromString", "CorrectnessEnumToString", "NOT_APPLICABLE")]
        public Enumerations.CorrectnessEnum CommentType
        {
            get
            {
                if (!this.m_IsValidCommentType) throw new LiquidTechnologies.Runtime.LtInvalidStateException("The Property CommentType is not valid. Set CommentTypeValid = true");
                return this.m_CommentType;
            }
            set
            {
                UndoManagerAccess.UndoManager.OnChanged(this, "CommentType", this.m_CommentType, value);
                // This setter stores the value before the flag, the reverse of the other setters.
                // Both writes finish before the change notice is raised.
                this.m_CommentType = value;
                this.m_IsValidCommentType = true;
                NotifyPropertyChanged("CommentType");
            }
        }
        public bool IsValidCommentType
        {
            get { return m_IsValidCommentType; }
            // Flipping the flag resets `CommentType` to `NOT_APPLICABLE` in either direction, and
            // nothing is sent to the undo manager.
            set { if (value != m_IsValidCommentType) { m_CommentType = Enumerations.CorrectnessEnum.NOT_APPLICABLE; m_IsValidCommentType = value; } }
        }
        /// <summary>
        /// `Comment`, `Grade` and `GradeLogMessage` are optional localized text elements. Each
        /// setter stores null to remove the element, or sets the value's tag to the slot name
        /// before storing it.
        /// </summary>
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Comment", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, typeof(TranslatableStringType))]
        public TranslatableStringType Comment
        {
            get { return this.m_Comment; }
            // The undo manager receives the old value before the slot changes, and the
            // property-changed notice is raised whether the new value is null or not.
            set { UndoManagerAccess.UndoManager.OnChanged(this, "Comment", this.m_Comment, value); if (value == null) { m_Comment = null; } else { SetElementName(value, "Comment"); m_Comment = value; } NotifyPropertyChanged("Comment"); }
        }
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("Grade", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, typeof(TranslatableStringType))]
        public TranslatableStringType Grade
        {
            get { return this.m_Grade; }
            set { UndoManagerAccess.UndoManager.OnChanged(this, "Grade", this.m_Grade, value); if (value == null) { m_Grade = null; } else { SetElementName(value, "Grade"); m_Grade = value; } NotifyPropertyChanged("Grade"); }
        }
        [LiquidTechnologies.Runtime.ElementInfoSeqClsOptAttribute("GradeLogMessage", "", LiquidTechnologies.Runtime.XmlObjectBase.XmlElementType.eRegularElement, typeof(TranslatableStringType))]
        public TranslatableStringType GradeLogMessage
        {
            get { return this.m_GradeLogMessage; }
            set { UndoManagerAccess.UndoManager.OnChanged(this, "GradeLogMessage", this.m_GradeLogMessage, value); if (value == null) { m_GradeLogMessage = null; } else { SetElementName(value, "GradeLogMessage"); m_GradeLogMessage = value; } NotifyPropertyChanged("GradeLogMessage"); }
        }
        /// <summary>
        /// Returns the same namespace string as `TargetNamespace`.
        /// </summary>
        public override System.String Namespace { get { return "http://www.zalrevel.com/Scenario"; } }
        /// <summary>
        /// Returns the instance itself.
        /// </summary>
        public override LiquidTechnologies.Runtime.XmlObjectBase GetBase() { return this; }
    }
}
