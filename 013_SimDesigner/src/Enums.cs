using System;
using System.ComponentModel;
using System.Linq;

namespace SimDesigner
{
    /// <summary>
    /// Percent is 0, so an unset CO2Unit field means percent.
    /// </summary>
    public enum CO2Unit
    {
        Percent = 0,
        mmHg,
        kPa,
    }

    /// <summary>
    /// Used as parameter at start up of act.exe, in order to decide what
    /// compability check to perform.
    /// </summary>
    [TypeConverter(typeof(EnumConverter))]
    public enum CompatibilityCheckLevelEnum
    {
        /// <summary>
        /// Checks an exported scenario programmatically
        /// </summary>
        Scenario = 0,

        /// <summary>
        /// Checks an existing handler (from the user's working folder)
        /// </summary>
        Handler
    }

    /// <summary>
    /// mmHg is 0 and is the default value.
    /// </summary>
    public enum ICPUnitEnum
    {
        mmHg = 0,
        cmH2O,
    }
    
    /// <summary>
    /// Method of storing data
    /// </summary>
    public enum StorageMode
    {
        /// <summary>
        /// Store in file system
        /// </summary>
        FileSystem,

        /// <summary>
        /// Store in isolated storage
        /// </summary>
        IsolatedStorage
    }

    /// <summary>
    /// Search choice
    /// </summary>
    public enum SearchType
    {
        /// <summary>
        /// String selection starts with
        /// Example: "S" will select "SystemEvents", but won't select "CustomEvents"
        /// </summary>
        StartsWith,

        /// <summary>
        /// String selection contains
        /// Example: "I" will select "SystemEvents" and "CustomEvents"
        /// </summary>
        Contains
    };

    /// <summary>
    /// Root folder
    /// </summary>
    public enum RootFolder
    {
        /// <summary>
        /// Values are implicit from 0 in declaration order. Inserting a member shifts every value
        /// after it.
        /// </summary>
        System,
        Scenario,
        ScenarioTranslations,
        Temp,
        Absolute,
        Resource,
        Handler,
        HandlerEditor,
        Trend,
        Media,
        Lab,
        Radiology,
        Sounds,
        Other,
        MonitorLayout,
        SupportMaterial,
        AssessmentTemplate,
        EventStandard,
        Patient,
        Icons,
        CustomEvents,
        Phase,
        Ctg,
        GUILayouts,
        CustomResources,
    };

    /// <summary>
    /// Result code
    /// </summary>
    public enum Result
    {
        /// <summary>
        /// Unknown is -1, so default(Result) is Ok rather than Unknown. The remaining codes count
        /// up from 1.
        /// </summary>
        Unknown = -1,
        Ok = 0,
        AccessDenied,
        FileNotFound,
        FolderNotFound,
        ArgumentMissing,
        InvalidArgument,
        OutOfStorage,
        StorageIncreased,
        IOError,
        FileAlreadyExists
    }

    public enum ScenarioType {
        Scenario,
        Handler,
        Phase
    };

    /// <summary>
    /// Celsius is 0 and is the default value.
    /// </summary>
    public enum TemperatureUnitEnum {
        Celsius = 0,
        Fahrenheit,
    }

    // Enum for the two clickable message box buttons.
    public enum MessageBoxButton 
    {
         /// <summary>
         /// Inside the SimDesigner namespace this type takes precedence over
         /// System.Windows.MessageBoxButton.
         /// </summary>
         OK, 
         OKCancel
    };
}
