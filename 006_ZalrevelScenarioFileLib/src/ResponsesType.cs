/*
 * Collects the responses to scenario events: one boolean attribute, SetAllOtherParamsToDefault,
 * guarded by a validity flag, and thirteen optional child objects. Each child has its own response
 * kind, except that SingleValueResponses and UserDefinedVariableResponses share
 * SingleValueResponsesType. Init sets the attribute to its "false" default, marks it valid and
 * nulls every child. Every child setter reports old and new values to the shared UndoManager,
 * clears the field on null or renames the object to its slot's element name and stores it, and
 * then raises NotifyPropertyChanged. Clone deep-copies each present child through its own Clone.
 */
namespace Zalrevel.ScenarioFileLib
{
   using System;
   using LiquidTechnologies.Runtime;
   using fc=LiquidTechnologies.Runtime.Conversions;
   using fw=LiquidTechnologies.Runtime.WhitespaceUtils;
   using fe=LiquidTechnologies.Runtime.External;
   using fd=LiquidTechnologies.Runtime.DateTimeUtils;
   
   
   [XmlObjectInfo(XmlObjectBase.XmlElementGroupType.Normal, XmlObjectBase.XmlElementType.Normal, "ResponsesType", "http://www.zalrevel.com/Scenario", true, false, false)]
   public class ResponsesType : Zalrevel.ScenarioFile.XmlCommonBase
   {
      
      /// <summary>
      /// Guards SetAllOtherParamsToDefault: while false, its getter throws. Init sets it true, so a
      /// new object reads false instead of throwing.
      /// </summary>
      protected bool m_IsValidSetAllOtherParamsToDefault;
      
      protected bool m_SetAllOtherParamsToDefault;
      
      /// <summary>
      /// All thirteen child fields from here on start null in Init, and null means no response of
      /// that kind is held.
      /// </summary>
      protected SingleValueResponsesType m_SingleValueResponses;
      
      protected HandlerResponseType m_HandlerResponse;
      
      protected CommentResponsesType m_CommentResponses;
      
      protected InstructorFeedbackResponsesType m_InstructorFeedbackResponses;
      
      protected MediaResponsesType m_MediaResponses;
      
      protected TrendResponseType m_TrendResponse;
      
      protected VocalSoundResponsesType m_VocalSoundResponses;
      
      /// <summary>
      /// Same type as m_SingleValueResponses; the two are told apart by field and by the element
      /// name their setters assign.
      /// </summary>
      protected SingleValueResponsesType m_UserDefinedVariableResponses;
      
      protected TimerVariableResponsesType m_TimerVariableResponses;
      
      protected ScenarioControlResponseType m_ScenarioControlResponse;
      
      protected InputDialogResponseType m_InputDialogResponse;
      
      protected EventResponsesType m_EventResponses;
      
      protected GUILayoutResponsesType m_GUILayoutResponses;
      
      public ResponsesType()
      {
         this._elementName = "ResponsesType";
         this.Init();
      }
      
      public ResponsesType(string elementName)
      {
         this._elementName = elementName;
         this.Init();
      }
      
      /// <summary>
      /// Constructor
      /// </summary>
      protected override void Init()
      {
         Zalrevel.ScenarioFile.Registration.iRegistrationIndicator = 0;
         // Parsed from the same "false" text that the attribute declares as its default, and
         // stored before the flag is set valid.
         this.m_SetAllOtherParamsToDefault = fc.booleanFromString("false", fw.WhitespaceRule.collapse);
         this.m_IsValidSetAllOtherParamsToDefault = true;
         this.m_SingleValueResponses = null;
         this.m_HandlerResponse = null;
         this.m_CommentResponses = null;
         this.m_InstructorFeedbackResponses = null;
         this.m_MediaResponses = null;
         this.m_TrendResponse = null;
         this.m_VocalSoundResponses = null;
         this.m_UserDefinedVariableResponses = null;
         this.m_TimerVariableResponses = null;
         this.m_ScenarioControlResponse = null;
         this.m_InputDialogResponse = null;
         this.m_EventResponses = null;
         this.m_GUILayoutResponses = null;
      }
      
      /// <summary>
      /// Clone the ResponsesType
      /// </summary>
      public override object Clone()
      {
         // Init has already nulled every child in the new object; each block below sets the slot
         // to null again and replaces it with a clone only when the source holds one, so no child
         // object is shared between the original and the copy.
         ResponsesType c = new ResponsesType(this._elementName);
         // The attribute and its validity flag are copied as a pair, so a source whose flag is
         // false yields a clone whose getter also throws.
         c.m_SetAllOtherParamsToDefault = this.m_SetAllOtherParamsToDefault;
         c.m_IsValidSetAllOtherParamsToDefault = this.m_IsValidSetAllOtherParamsToDefault;
         c.m_SingleValueResponses = null;
         if ((this.m_SingleValueResponses != null))
         {
            c.m_SingleValueResponses = ((global::Zalrevel.ScenarioFileLib.SingleValueResponsesType)(this.m_SingleValueResponses.Clone()));
         }
         c.m_HandlerResponse = null;
         if ((this.m_HandlerResponse != null))
         {
            c.m_HandlerResponse = ((global::Zalrevel.ScenarioFileLib.HandlerResponseType)(this.m_HandlerResponse.Clone()));
         }
         c.m_CommentResponses = null;
         if ((this.m_CommentResponses != null))
         {
            c.m_CommentResponses = ((global::Zalrevel.ScenarioFileLib.CommentResponsesType)(this.m_CommentResponses.Clone()));
         }
         c.m_InstructorFeedbackResponses = null;
         if ((this.m_InstructorFeedbackResponses != null))
         {
            c.m_InstructorFeedbackResponses = ((global::Zalrevel.ScenarioFileLib.InstructorFeedbackResponsesType)(this.m_InstructorFeedbackResponses.Clone()));
         }
         c.m_MediaResponses = null;
         if ((this.m_MediaResponses != null))
         {
            c.m_MediaResponses = ((global::Zalrevel.ScenarioFileLib.MediaResponsesType)(this.m_MediaResponses.Clone()));
         }
         c.m_TrendResponse = null;
         if ((this.m_TrendResponse != null))
         {
            c.m_TrendResponse = ((global::Zalrevel.ScenarioFileLib.TrendResponseType)(this.m_TrendResponse.Clone()));
         }
         c.m_VocalSoundResponses = null;
         if ((this.m_VocalSoundResponses != null))
         {
            c.m_VocalSoundResponses = ((global::Zalrevel.ScenarioFileLib.VocalSoundResponsesType)(this.m_VocalSoundResponses.Clone()));
         }
         c.m_UserDefinedVariableResponses = null;
         if ((this.m_UserDefinedVariableResponses != null))
         {
            c.m_UserDefinedVariableResponses = ((global::Zalrevel.ScenarioFileLib.SingleValueResponsesType)(this.m_UserDefinedVariableResponses.Clone()));
         }
         c.m_TimerVariableResponses = null;
         if ((this.m_TimerVariableResponses != null))
         {
            c.m_TimerVariableResponses = ((global::Zalrevel.ScenarioFileLib.TimerVariableResponsesType)(this.m_TimerVariableResponses.Clone()));
         }
         c.m_ScenarioControlResponse = null;
         if ((this.m_ScenarioControlResponse != null))
         {
            c.m_ScenarioControlResponse = ((global::Zalrevel.ScenarioFileLib.ScenarioControlResponseType)(this.m_ScenarioControlResponse.Clone()));
         }
         c.m_InputDialogResponse = null;
         if ((this.m_InputDialogResponse != null))
         {
            c.m_InputDialogResponse = ((global::Zalrevel.ScenarioFileLib.InputDialogResponseType)(this.m_InputDialogResponse.Clone()));
         }
         c.m_EventResponses = null;
         if ((this.m_EventResponses != null))
         {
            c.m_EventResponses = ((global::Zalrevel.ScenarioFileLib.EventResponsesType)(this.m_EventResponses.Clone()));
         }
         c.m_GUILayoutResponses = null;
         if ((this.m_GUILayoutResponses != null))
         {
            c.m_GUILayoutResponses = ((global::Zalrevel.ScenarioFileLib.GUILayoutResponsesType)(this.m_GUILayoutResponses.Clone()));
         }
         return c;
      }
      
      protected override global::System.String TargetNamespace
      {
         get
         {
            return "http://www.zalrevel.com/Scenario";
         }
      }
      
      [AttributeInfoPrimitive("SetAllOtherParamsToDefault", "", "IsValidSetAllOtherParamsToDefault", fc.ConversionType.@bool, null, fw.WhitespaceRule.collapse, "", -1, -1, "", "", "", "", -1, -1, -1, "false")]
      public bool SetAllOtherParamsToDefault
      {
         get
         {
            // For example, after IsValidSetAllOtherParamsToDefault = false, reading this property
            // throws LtInvalidStateException until a value is assigned.
            if ((this.m_IsValidSetAllOtherParamsToDefault == false))
            {
               throw new LtInvalidStateException("The Property SetAllOtherParamsToDefault is not valid. Set SetAllOtherParamsToDefaultValid = true");
            }
            return this.m_SetAllOtherParamsToDefault;
         }
         set
         {
            // The old value for the undo entry is read straight from the field, not through the
            // checked getter, so assigning works even while the flag is false; the assignment then
            // marks the value valid.
            UndoManagerAccess.UndoManager.OnChanged(this, "SetAllOtherParamsToDefault", this.m_SetAllOtherParamsToDefault, value);
            this.m_IsValidSetAllOtherParamsToDefault = true;
            this.m_SetAllOtherParamsToDefault = value;
            this.NotifyPropertyChanged("SetAllOtherParamsToDefault");
         }
      }
      
      public bool IsValidSetAllOtherParamsToDefault
      {
         get
         {
            return this.m_IsValidSetAllOtherParamsToDefault;
         }
         set
         {
            // Acts only when the flag actually changes, resetting the value to the "false"
            // default; no undo entry is recorded and no change notification is raised. For
            // example, after true is assigned and the flag is set false and then true, the
            // property reads false.
            if ((value != this.m_IsValidSetAllOtherParamsToDefault))
            {
               this.m_SetAllOtherParamsToDefault = fc.booleanFromString("false", fw.WhitespaceRule.collapse);
               this.m_IsValidSetAllOtherParamsToDefault = value;
            }
         }
      }
      
      /// <summary>
      /// A number of responses for some single value events
      /// </summary>
      [ElementInfoSeqClsOpt("SingleValueResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.SingleValueResponsesType))]
      public SingleValueResponsesType SingleValueResponses
      {
         get
         {
            return this.m_SingleValueResponses;
         }
         set
         {
            // The undo manager receives the previous child, null included, before anything in this
            // object changes.
            UndoManagerAccess.UndoManager.OnChanged(this, "SingleValueResponses", this.m_SingleValueResponses, value);
            if ((null == value))
            {
               this.m_SingleValueResponses = null;
            }
            else
            {
               // Renaming makes the object's element name SingleValueResponses even if it was
               // created under another name, including a SingleValueResponsesType that was last
               // assigned to UserDefinedVariableResponses.
               this.SetElementName(value, @"SingleValueResponses");
               this.m_SingleValueResponses = value;
            }
            this.NotifyPropertyChanged("SingleValueResponses");
         }
      }
      
      [ElementInfoSeqClsOpt("HandlerResponse", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.HandlerResponseType))]
      public HandlerResponseType HandlerResponse
      {
         get
         {
            return this.m_HandlerResponse;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "HandlerResponse", this.m_HandlerResponse, value);
            // Null clears the slot without calling SetElementName, so renaming is only attempted
            // on a real object.
            if ((null == value))
            {
               this.m_HandlerResponse = null;
            }
            else
            {
               this.SetElementName(value, @"HandlerResponse");
               this.m_HandlerResponse = value;
            }
            this.NotifyPropertyChanged("HandlerResponse");
         }
      }
      
      /// <summary>
      /// A number of desired responses of a specific comment being fired
      /// </summary>
      [ElementInfoSeqClsOpt("CommentResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.CommentResponsesType))]
      public CommentResponsesType CommentResponses
      {
         get
         {
            return this.m_CommentResponses;
         }
         set
         {
            // NotifyPropertyChanged runs after the field is stored in both branches, so listeners
            // read the new CommentResponses value, including null.
            UndoManagerAccess.UndoManager.OnChanged(this, "CommentResponses", this.m_CommentResponses, value);
            if ((null == value))
            {
               this.m_CommentResponses = null;
            }
            else
            {
               this.SetElementName(value, @"CommentResponses");
               this.m_CommentResponses = value;
            }
            this.NotifyPropertyChanged("CommentResponses");
         }
      }
      
      /// <summary>
      /// A number of desired responses of a specific instructor feedback provision
      /// </summary>
      [ElementInfoSeqClsOpt("InstructorFeedbackResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.InstructorFeedbackResponsesType))]
      public InstructorFeedbackResponsesType InstructorFeedbackResponses
      {
         get
         {
            return this.m_InstructorFeedbackResponses;
         }
         set
         {
            // No equality check is made, so assigning the instance already held still records an
            // undo entry, renames it and raises a notification.
            UndoManagerAccess.UndoManager.OnChanged(this, "InstructorFeedbackResponses", this.m_InstructorFeedbackResponses, value);
            if ((null == value))
            {
               this.m_InstructorFeedbackResponses = null;
            }
            else
            {
               this.SetElementName(value, @"InstructorFeedbackResponses");
               this.m_InstructorFeedbackResponses = value;
            }
            this.NotifyPropertyChanged("InstructorFeedbackResponses");
         }
      }
      
      /// <summary>
      /// A number of desired responses of a specific media event
      /// </summary>
      [ElementInfoSeqClsOpt("MediaResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.MediaResponsesType))]
      public MediaResponsesType MediaResponses
      {
         get
         {
            return this.m_MediaResponses;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "MediaResponses", this.m_MediaResponses, value);
            if ((null == value))
            {
               this.m_MediaResponses = null;
            }
            else
            {
               // The name passed to SetElementName is the same InstructorFeedbackResponses-style
               // slot text used in the ElementInfoSeqClsOpt attribute above; here it is
               // MediaResponses in both places, and the two are kept identical.
               this.SetElementName(value, @"MediaResponses");
               this.m_MediaResponses = value;
            }
            this.NotifyPropertyChanged("MediaResponses");
         }
      }
      
      /// <summary>
      /// A number of desired responses of a vital sign trend firing
      /// </summary>
      [ElementInfoSeqClsOpt("TrendResponse", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.TrendResponseType))]
      public TrendResponseType TrendResponse
      {
         get
         {
            return this.m_TrendResponse;
         }
         set
         {
            // Unlike the Trend child of ResponseGroupType, this slot holds a TrendResponseType; it
            // follows the same rule that null clears it and any other value is renamed to
            // TrendResponse first.
            UndoManagerAccess.UndoManager.OnChanged(this, "TrendResponse", this.m_TrendResponse, value);
            if ((null == value))
            {
               this.m_TrendResponse = null;
            }
            else
            {
               this.SetElementName(value, @"TrendResponse");
               this.m_TrendResponse = value;
            }
            this.NotifyPropertyChanged("TrendResponse");
         }
      }
      
      /// <summary>
      /// A number of desired response, when a specific vocal sound event is fired
      /// </summary>
      [ElementInfoSeqClsOpt("VocalSoundResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.VocalSoundResponsesType))]
      public VocalSoundResponsesType VocalSoundResponses
      {
         get
         {
            return this.m_VocalSoundResponses;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "VocalSoundResponses", this.m_VocalSoundResponses, value);
            if ((null == value))
            {
               this.m_VocalSoundResponses = null;
            }
            else
            {
               // The element name is set on the incoming object before the field points at it, so
               // the stored child already carries the VocalSoundResponses name when listeners are
               // notified.
               this.SetElementName(value, @"VocalSoundResponses");
               this.m_VocalSoundResponses = value;
            }
            this.NotifyPropertyChanged("VocalSoundResponses");
         }
      }
      
      /// <summary>
      /// A number of desired response, when a specific user variable changes
      /// </summary>
      [ElementInfoSeqClsOpt("UserDefinedVariableResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.SingleValueResponsesType))]
      public SingleValueResponsesType UserDefinedVariableResponses
      {
         get
         {
            return this.m_UserDefinedVariableResponses;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "UserDefinedVariableResponses", this.m_UserDefinedVariableResponses, value);
            if ((null == value))
            {
               this.m_UserDefinedVariableResponses = null;
            }
            else
            {
               // Renaming to UserDefinedVariableResponses is what separates this slot from
               // SingleValueResponses, which takes the same class; moving one instance between the
               // two slots changes its element name each time.
               this.SetElementName(value, @"UserDefinedVariableResponses");
               this.m_UserDefinedVariableResponses = value;
            }
            this.NotifyPropertyChanged("UserDefinedVariableResponses");
         }
      }
      
      /// <summary>
      /// A number of desired response, when a specific timer is fired
      /// </summary>
      [ElementInfoSeqClsOpt("TimerVariableResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.TimerVariableResponsesType))]
      public TimerVariableResponsesType TimerVariableResponses
      {
         get
         {
            return this.m_TimerVariableResponses;
         }
         set
         {
            // Clearing with null is recorded as an undo change like any other assignment, with
            // null as the new value.
            UndoManagerAccess.UndoManager.OnChanged(this, "TimerVariableResponses", this.m_TimerVariableResponses, value);
            if ((null == value))
            {
               this.m_TimerVariableResponses = null;
            }
            else
            {
               this.SetElementName(value, @"TimerVariableResponses");
               this.m_TimerVariableResponses = value;
            }
            this.NotifyPropertyChanged("TimerVariableResponses");
         }
      }
      
      /// <summary>
      /// A number of desired responses, when a specific scenario control event is fired
      /// </summary>
      [ElementInfoSeqClsOpt("ScenarioControlResponse", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.ScenarioControlResponseType))]
      public ScenarioControlResponseType ScenarioControlResponse
      {
         get
         {
            return this.m_ScenarioControlResponse;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "ScenarioControlResponse", this.m_ScenarioControlResponse, value);
            if ((null == value))
            {
               this.m_ScenarioControlResponse = null;
            }
            else
            {
               // The incoming ScenarioControlResponseType is stored by reference, not copied, so
               // later edits to that object show up in this ResponsesType.
               this.SetElementName(value, @"ScenarioControlResponse");
               this.m_ScenarioControlResponse = value;
            }
            this.NotifyPropertyChanged("ScenarioControlResponse");
         }
      }
      
      /// <summary>
      /// A resonse for an input dialog action
      /// </summary>
      [ElementInfoSeqClsOpt("InputDialogResponse", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.InputDialogResponseType))]
      public InputDialogResponseType InputDialogResponse
      {
         get
         {
            return this.m_InputDialogResponse;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "InputDialogResponse", this.m_InputDialogResponse, value);
            if ((null == value))
            {
               this.m_InputDialogResponse = null;
            }
            else
            {
               // The rename to InputDialogResponse happens on the caller's object itself, so its
               // element name changes even if the caller still holds the reference.
               this.SetElementName(value, @"InputDialogResponse");
               this.m_InputDialogResponse = value;
            }
            this.NotifyPropertyChanged("InputDialogResponse");
         }
      }
      
      [ElementInfoSeqClsOpt("EventResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.EventResponsesType))]
      public EventResponsesType EventResponses
      {
         get
         {
            return this.m_EventResponses;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "EventResponses", this.m_EventResponses, value);
            if ((null == value))
            {
               this.m_EventResponses = null;
            }
            else
            {
               // Renamed to EventResponses before it is stored; a null value skips the rename and
               // clears the slot.
               this.SetElementName(value, @"EventResponses");
               this.m_EventResponses = value;
            }
            this.NotifyPropertyChanged("EventResponses");
         }
      }
      
      /// <summary>
      /// A resonse for a GUI layout
      /// </summary>
      [ElementInfoSeqClsOpt("GUILayoutResponses", "", XmlObjectBase.XmlElementType.Normal, typeof(global::Zalrevel.ScenarioFileLib.GUILayoutResponsesType))]
      public GUILayoutResponsesType GUILayoutResponses
      {
         get
         {
            return this.m_GUILayoutResponses;
         }
         set
         {
            UndoManagerAccess.UndoManager.OnChanged(this, "GUILayoutResponses", this.m_GUILayoutResponses, value);
            if ((null == value))
            {
               this.m_GUILayoutResponses = null;
            }
            else
            {
               // Last of the thirteen optional children; null clears it, otherwise the object is
               // renamed to GUILayoutResponses, stored and announced to listeners.
               this.SetElementName(value, @"GUILayoutResponses");
               this.m_GUILayoutResponses = value;
            }
            this.NotifyPropertyChanged("GUILayoutResponses");
         }
      }
      
      public override string Namespace
      {
         get
         {
            return "http://www.zalrevel.com/Scenario";
         }
      }
      
      /// <summary>
      /// Get the base class
      /// </summary>
      public override XmlObjectBase GetBase()
      {
         // Returns the object itself, so the base object for the runtime is this same
         // ResponsesType.
         return this;
      }
   }
}
