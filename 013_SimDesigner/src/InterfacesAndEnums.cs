using SimDesigner.DataModels;
using SimDesigner.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace SimDesigner
{
    /// <summary>
    /// Lets an item record that it is being edited, plus the size and position of its edit window
    /// after editing.
    /// </summary>
    public interface IEditable
    {
        /// <summary>
        /// Marks item in edit mode
        /// </summary>
        bool IsEditingNow { get; set; }

        /// <summary>
        /// Window size after editing
        /// </summary>
        Size LastWindowSize { get; set; }

        /// <summary>
        /// Window position after editing
        /// </summary>
        Point LastWindowPosition { get; set; }
    };

    /// <summary>
    /// Adds naming, validity, clear, clone, copy and detach operations to IEditable.
    /// </summary>
    public interface IEditViewable : IEditable
    {
        /// <summary>
        /// Get/set display name
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Get/set edit name
        /// </summary>
        string DisplayNameEdit { get; set; }

        /// <summary>
        /// Check if all values in the ViewModel are valid
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Check if item is editable
        /// </summary>
        bool IsEditable { get; }

        /// <summary>
        /// Ok button enabled
        /// </summary>
        bool IsOkEnabled { get; }

        // Actions

        /// <summary>
        /// Clear all values
        /// </summary>
        void Clear();

        /// <summary>
        /// Copy or copy from item to this instance
        /// </summary>
        /// <param name="item">Other instance</param>
        /// <param name="nowrap">Restore user interface, wrap control (default false)</param>
        void CopyFrom(IEditViewable item, bool nowrap = false);

        /// <summary>
        /// Return a cloned copy of this instance
        /// </summary>
        IEditViewable Clone();

        /// <summary>
        /// Detach node frame from designer
        /// </summary>
        void Detach();
    };

    public interface ISelectable
    {
        void Select(bool isChild);
    }

    // Enums for the message box result return codes.
    public enum MessageBoxResult { OK = 1, Cancel = 2 };

    public delegate void UndoHandler();

    /// <summary>
    /// Matches ILayout.ApplyLayout, so that method can be used as this delegate.
    /// </summary>
    public delegate void LayoutHandler(Controls.GraphvizTypeEnum type, bool arrangeConnections);

    /// <summary>
    /// ShowDialog here returns the Window rather than a dialog result. It is separate from the
    /// asynchronous members inherited from IWindowManager. context defaults to null on every
    /// method.
    /// </summary>
    public interface IWindowManagerEx : Caliburn.Micro.IWindowManager
    {
        void ShowRootedWindow(bool isModal, object rootModel, object context = null);
        /// <summary>
        /// The only variant that takes an explicit parent window.
        /// </summary>
        void ShowRootedExternalWindow(bool isModal, object rootModel, System.Windows.Window parentWindow, object context = null);
        void ShowRootedExternalChildWindow(bool isModal, object rootModel, object context = null);
        System.Windows.Window ShowDialog(object rootModel, object context = null);
    };

    /// <summary>
    /// Show is a delegate the caller invokes with an argument and gets a bool back, rather than a
    /// method on the interface.
    /// </summary>
    public interface ISelfManagedShow
    {
        Func<object, bool> Show { get; }
    }

    public interface IEnterKey
    {
        void OnEnterKey();
    }

    public interface IEscapeKey
    {
        void OnEscapeKey();
    }

    public interface ITabItem
    {
        string Description { get; set; }
    }

    public interface IInternalCopyPasteDataGrid
    {
        /// <summary>
        /// CopyRows and CutRows take the selection as a non-generic IList. PasteRows takes a single
        /// selected object.
        /// </summary>
        void CopyRows(System.Collections.IList selection);
        void CutRows(System.Collections.IList selection);
        void PasteRows(object selected);
    }

    /// <summary>
    /// Color is typed T, the same as Value.
    /// </summary>
    public interface ISelectable<T>
    {
        string DisplayName { get; set; }
        T Value { get; set; }
        T Color { get; set; }
    }

    /// <summary>
    /// Completion by click and completion by Enter are separate callbacks here.
    /// IKeyControlledAutoCompleteBox has a single completion callback.
    /// </summary>
    public interface INormalControlledAutoCompleteBox
    {
        string DefaultText { get; }
        void AutoCompleteDoneClick();
        void AutoCompleteDoneEnter();
    }

    public interface IKeyControlledAutoCompleteBox
    {
        void AutoCompleteDone();
    }
}

namespace SimDesigner.Controls
{
    public delegate void FrameConnectorRemoveHandler(FrameConnector connector);

    public delegate void FrameConnectorEditHandler(FrameConnector connector);

    /// <summary>
    /// Carries a position and a show flag along with the connector.
    /// </summary>
    public delegate void FrameConnectorHeadHoverHandler(FrameConnector connector, double x, double y, bool show);
}

namespace SimDesigner.ViewModels
{
    /// <summary>
    /// Interface for browse an item
    /// </summary>
    /// <param name="response"></param>
    public delegate void BrowseResponseDelegate(ViewModels.IResponseBase response);

    /// <summary>
    /// Interface for deleting an item
    /// </summary>
    /// <param name="response"></param>
    public delegate void DeleteResponseDelegate(ViewModels.IResponseBase response);

    /// <summary>
    /// ValueChoiceEnum value
    /// </summary>
    public enum ValueChoiceEnum
    {
        /// <summary>
        /// AnyValue is 0 and is the default value.
        /// </summary>
        AnyValue,
        NoValue,
        SpecifiedValue,
        TestOnCount,
        UserDefinedVariable,
        Response,
        Event
    }

    /// <summary>
    /// NonMedicalResponse value
    /// </summary>
    public enum NonMedicalResponseEnum
    {
        /// <summary>
        /// Values are implicit from 0 in declaration order. Inserting a member shifts every later
        /// value.
        /// </summary>
        LaunchLabs,
        LaunchMediaFile,
        LaunchRadiology,
        LogComment,
        InstructorMessage,
        InputDialog,
        SetUserDefinedVariable,
        SetGUILayout,
        SetTimer,
        VocalSounds,
        StartScenario,
        EndScenario,
        EndScenarioAndDebrief,
        PauseScenario,
        FastForwardScenario,
        ChangeState,
        RegisterEvent
    };

    /// <summary>
    /// News state for change state response
    /// </summary>
    public enum NewStateEnum
    {
        /// <summary>
        /// Start is 0 and is the default value.
        /// </summary>
        Start, // Start scenario/phase
        Stop, // Stop scenario/phase
        NoChange // No change
    }

    /// <summary>
    /// Start/stop/lasts for X seconds
    /// </summary>
    public enum InfusionChoiceEnum
    {
        Starts,
        Stops,
        LastsForXSeconds
    }

    /// <summary>
    /// New vocal state for change state response
    /// </summary>
    public enum NewVocalStateEnum
    {
        /// <summary>
        /// Immediately is 0, so an unset value means an immediate change.
        /// </summary>
        Immediately, // Immediate
        Next, // Next possible moment, when the manikin stops talking
        NoChange // No change
    }

    /// <summary>
    /// Event enum
    /// </summary>
    public enum EventChoiceEnum
    {
        /// <summary>
        /// Normal event instance
        /// </summary>
        NormalEvent,

        /// <summary>
        /// Composite event
        /// </summary>
        CompositeEvent,

        /// <summary>
        /// Event with string value
        /// </summary>
        ValueEventString,

        /// <summary>
        /// Event with integer value
        /// </summary>
        ValueEventInteger,

        /// <summary>
        /// Event with double value
        /// </summary>
        ValueEventDouble,

        /// <summary>
        /// Event with boolean value
        /// </summary>
        ValueEventBoolean,

        /// <summary>
        /// Event with enum value
        /// </summary>
        ValueEventEnum,
    };

    /// <summary>
    /// Event name choice
    /// </summary>
    public enum EventNameEnum
    {
        /// <summary>
        /// Name is 0 and is the default value.
        /// </summary>
        Name,
        Alias,
        Standard
    }

    public interface IConditionContainer
    {
        Scenario Scenario { get; }
        void BrowseEventLibrary(Action<Zalrevel.ScenarioFileLib.AnyViewItemType> okCallback);
        List<EventId> EventList { get; }
        ValidationScope ValidationScope { get; }
        bool CanChangeConditionType { get; }
        /// <summary>
        /// Unsigned, so it cannot hold a negative id. Lifecycle below is signed.
        /// </summary>
        uint NextId { get; }
        int Lifecycle { get; }
        void OnChanged();
        void OnFullDescriptionChanged();
        bool IsWithinFrame { get; }
        bool IsAdvancedCondition { get; }
        bool IsAutomaticResponseCondition { get; }
    }

    public interface IEventListViewModel
    {
        IEnumerable<Zalrevel.ScenarioFileLib.AnyViewItemType> EventList { get; }
        bool IsEventListEmpty { get; }
    }

    /// <summary>
    /// A response field that should be aligned in a table
    /// </summary>
    public interface IResponseBase
    {
        /// <summary>
        /// Delay_Seconds is unsigned, so no negative delay can be stored. HasDelay is a flag kept
        /// separately from that value.
        /// </summary>
        void DeleteResponse();
        string ValueText { get; }
        bool IsEditing { get; set; }
        string DisplayName { get; }
        string Unit { get; }
        bool EqualsResponse(Zalrevel.ScenarioFileLib.IResponseType responseType);
        bool HasDelay { get; set; }
        uint Delay_Seconds { get; set; }
    }

    /// <summary>
    /// Internal to this assembly, unlike IResponseBase.
    /// </summary>
    interface IResponseListViewModel
    {
        void DeleteResponse(ViewModels.IResponseBase response);
        void Deselect(object source);
        System.Windows.Input.ICommand BrowseResponseCommand { get; }
        System.Windows.Input.ICommand EnterResponseCommand { get; }
        ViewModels.IResponseBase SelectedResponse { get; set; }
        /// <summary>
        /// ResponseList is settable, so bindings must react when the whole collection is replaced,
        /// as well as to changes inside it.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<ViewModels.IResponseBase> ResponseList { get; set; }
        bool HasResponseIdList { get; }
        IResponseId SelectedResponseId { get; set; }
        List<IResponseId> ResponseIdList { get; }
    }

    public interface IResponseId
    {
        /// <summary>
        /// Id is object, so each implementation chooses its own key type.
        /// </summary>
        object Id { get; }
        string DisplayName { get; }
        void Selected();
    }

    public interface IResponseDialog
    {
        void SetResponses(Zalrevel.ScenarioFileLib.ResponsesType src, int index);
        void CopyTo(Zalrevel.ScenarioFileLib.ResponsesType dst);
        /// <summary>
        /// Closed is a delegate property rather than an event. Assigning it replaces any earlier
        /// handler, and outside code can invoke it.
        /// </summary>
        ClosedEventHandler Closed { get; set; }
    }

    /// <summary>
    /// Type of media choice
    /// </summary>
    public enum MediaChoiceEnum
    {
        /// <summary>
        /// External media
        /// </summary>
        Externalmedia,

        /// <summary>
        /// Embedded media
        /// </summary>
        Embeddedmedia
    };

    /// <summary>
    /// Type of media display
    /// </summary>
    public enum MediaDisplayEnum
    {
        /// <summary>
        /// Immediate
        /// </summary>
        Immediate,

        /// <summary>
        /// Queue
        /// </summary>
        QueueUntilFree,

        /// <summary>
        /// Pickup next free queue
        /// </summary>
        Pickup
    };

    /// <summary>
    /// Type of media view
    /// </summary>
    public enum MediaViewEnum
    {
        /// <summary>
        /// Hide video
        /// </summary>
        Hidden,

        /// <summary>
        /// Controls only
        /// </summary>
        ControlsOnly,

        /// <summary>
        /// Normal
        /// </summary>
        Normal,

        /// <summary>
        /// Fit screen
        /// </summary>
        FitScreen,

        /// <summary>
        /// Full screen
        /// </summary>
        FullScreen
    };

    /// <summary>
    /// Adult is 0 and is the default value.
    /// </summary>
    public enum PatientTypeEnum
    {
        /// <summary>
        /// Adult
        /// </summary>
        Adult,

        /// <summary>
        /// Pregnant
        /// </summary>
        Pregnant,

        /// <summary>
        /// Child
        /// </summary>
        Child,

        /// <summary>
        /// Baby
        /// </summary>
        Baby,

        /// <summary>
        /// Newborn
        /// </summary>
        Newborn,
    };

    /// <summary>
    /// Equals / Not equals combo
    /// </summary>
    public enum EqualsOrNotEnum
    {
        /// <summary>
        /// Equals is 0, so an unset combo reads as equals.
        /// </summary>
        Equals,
        NotEquals,
    }
    /// <summary>
    /// Contains / Does not contain combo
    /// </summary>
    public enum ContainsOrNotEnum
    {
        /// <summary>
        /// Contains is 0, so an unset combo reads as contains.
        /// </summary>
        Contains,
        DoesNotContain,
    }

    /// <summary>
    /// Presetpattern type
    /// </summary>
    public enum PresetPatternType
    {
        /// <summary>
        /// Values are implicit, from FHR = 0 to COMBINED = 3.
        /// </summary>
        FHR,
        BV,
        UA,
        COMBINED
    };

    /// <summary>
    /// Values follow declaration order from 0 and do not match UserDefinedVariableTypeEnum. For
    /// example, Integer is 2 here but 0 there, so a cast between the two gives the wrong member.
    /// </summary>
    public enum SingleValueResponseDataType
    {
        /// <summary>
        /// Enum
        /// </summary>
        Enum,

        /// <summary>
        /// Bool
        /// </summary>
        Bool,

        /// <summary>
        /// Integer
        /// </summary>
        Integer,

        /// <summary>
        /// Double
        /// </summary>
        Double,

        /// <summary>
        /// String
        /// </summary>
        String,

        /// <summary>
        /// Action
        /// </summary>
        Action
    };

    /// <summary>
    /// Type of user defined variable
    /// </summary>
    public enum UserDefinedVariableTypeEnum
    {
        /// <summary>
        /// String
        /// </summary>
        String = 4,

        /// <summary>
        /// Integer
        /// </summary>
        Integer = 0,

        /// <summary>
        /// Double
        /// </summary>
        Double = 1,

        /// <summary>
        /// Boolean
        /// </summary>
        Boolean = 2,

        /// <summary>
        /// Dynamic
        /// </summary>
        Dynamic = 7,

        /// <summary>
        /// Enum
        /// </summary>
        Enum = 3
    };

    /// <summary>
    /// Type of value for value events
    /// </summary>
    public enum ValueEventEnum
    {
        /// <summary>
        /// Boolean item
        /// </summary>
        Boolean,

        /// <summary>
        /// Integer item
        /// </summary>
        Integer,

        /// <summary>
        /// Double item
        /// </summary>
        Double,

        /// <summary>
        /// Integer enum item
        /// </summary>
        EnumSingle,

        /// <summary>
        /// Integer enum item with optional comma separated value
        /// </summary>
        EnumMultiple,

        /// <summary>
        /// String item
        /// </summary>
        String,
    }

    /// <summary>
    /// Timer modification type
    /// </summary>
    public enum TimerOperationEnum
    {
        /// <summary>
        /// Keep unchanged value
        /// </summary>
        Unchanged = -1,

        /// <summary>
        /// Set
        /// </summary>
        Set,

        /// <summary>
        /// Add
        /// </summary>
        Add,

        /// <summary>
        /// Subtract
        /// </summary>
        Subtract
    }

    /// <summary>
    /// Timer type
    /// </summary>
    public enum TimerTypeEnum
    {
        /// <summary>
        /// Up
        /// </summary>
        CountUp = 5,

        /// <summary>
        /// Down
        /// </summary>
        CountDown = 6
    }

    /// <summary>
    /// Test on enum
    /// </summary>
    public enum TestOnEnum
    {
        /// <summary>
        /// Test on occurrence count
        /// </summary>
        Occurrence,

        /// <summary>
        /// Test on integer count
        /// </summary>
        Count,

        /// <summary>
        /// Test on value
        /// </summary>
        EventValue
    }

    /// <summary>
    /// Explicit values 0 to 2. This numbering differs from MessageBoxResult, where OK is 1; Cancel
    /// is 2 in both.
    /// </summary>
    public enum DetailedMessageResult { Yes = 0, No = 1, Cancel = 2 };

    /// <summary>
    /// Result handler delegate
    /// </summary>
    /// <param name="sender">Sender</param>
    /// <param name="result">Event argument</param>
    public delegate void ResultEventHandler(object sender, DetailedMessageResult result);

    /// <summary>
    /// Reports closing with a single bool. Unlike ResultEventHandler it carries no result enum.
    /// </summary>
    public delegate void ClosedEventHandler(object sender, bool canceled);
}
