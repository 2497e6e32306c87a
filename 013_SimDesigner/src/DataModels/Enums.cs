using SimDesigner.ViewModels;
using System;
using System.Xml.Serialization;

namespace SimDesigner.DataModels
{
    /// <summary>
    /// AllEvents is 0 and is the default value.
    /// </summary>
    public enum EventAutoCompleteEnum
    {
        AllEvents,
        OnlyStandard,
        OnlyCustom,
        None
    }

    /// <summary>
    /// Some of the standard event groups
    /// </summary>
    public enum EventGroup
    {
        /// <summary>
        /// Standard group
        /// </summary>
        Standard = 0,

        /// <summary>
        /// Drug group
        /// </summary>
        Drug = 1,

        /// <summary>
        /// Custom group
        /// </summary>
        Custom = 2,

        /// <summary>
        /// Special events
        /// </summary>
        Special = 3,

        /// <summary>
        /// Scenario state
        /// </summary>
        Scenario = 4,

        /// <summary>
        /// Automatically detected event
        /// </summary>
        Autodetected = 5,

        /// <summary>
        /// Event defined in (default) handler
        /// </summary>
        Handler
    };

    /// <summary>
    /// Values are explicit, so reordering the members does not change them.
    /// </summary>
    public enum ScenarioTypeEnum
    {
        /// <summary>
        /// Simulator based training
        /// </summary>
        SimulatorBasedTraining = 0,

        /// <summary>
        /// Standardized patient (SP/SBT)
        /// </summary>
        StandardizedPatient = 1,

        /// <summary>
        /// Task trainer
        /// </summary>
        TaskTrainer = 2,

        /// <summary>
        /// ALS mega code
        /// </summary>
        ALSMegaCode = 3,

        /// <summary>
        /// Tutor based training
        /// </summary>
        TutorBasedTraining = 4,

        /// <summary>
        /// Stateless scenario
        /// </summary>
        Stateless = 5
    };

    /// <summary>
    /// StrikeThrough keeps its own value 4 although it is marked obsolete, so code that reads these
    /// values must still handle it.
    /// </summary>
    public enum ShowEventOccurrencesEnum
    {
        /// <summary>
        /// Event can only triggers once
        /// </summary>
        Single = 0,

        /// <summary>
        /// Event can triggers multiple times
        /// </summary>
        Multiple = 1,

        /// <summary>
        /// Show or not show, depending on build setting in the DrugDefinition file
        /// </summary>
        LibraryDefault = 2,

        /// <summary>
        /// Should not show on the designer, but does show on the overview drawing
        /// </summary>
        HideThis = 3,

        /// <summary>
        /// Obsolete. Renamed to HideThis because if hidden in the editor,
        /// there would be errors saving to the overview.
        /// </summary>
        StrikeThrough = 4,
    }

    /// <summary>
    /// Values are implicit from 0 in declaration order. Inserting a member shifts the later ones.
    /// </summary>
    public enum SpecialEventId
    {
        ParameterLimits = 0,
        TimeInState,
        TimeInPhase,
        TimeInHandler,
        TimeInScenario,
        TestUserDefinedVariable,
        Timer,
        TestGenericExpression
    }

    /// <summary>
    /// None is -1, so default(DesignerLayoutType) is Frame, not None.
    /// </summary>
    public enum DesignerLayoutType
    {
        None = -1,
        Frame = 0,
        Condition,
        Handler
    }
}
