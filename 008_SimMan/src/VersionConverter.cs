using SAPSMenuItemsLib;
using System;
using System.Linq;
using System.Windows.Forms;

namespace SimMan
{
    /// <summary>
    /// Handles conversion between different builds of ScenarioEditor/HandlerReporter
    /// Subclasses can have some specific methods for different conversion jobs.
    /// Each converter will take scenarios from a given build (past) and output scenario from the next build (future)
    /// So all conversion jobs needed should be ordered in chain.
    /// Descendants should also have methods/data to describe the changes being made
    /// </summary>
    public abstract class VersionConverter
    {
        /// <summary>
        /// Converts(up or down version) scenarios from one build to another
        /// </summary>
        /// <param name="scenario">scenario to be converted</param>
        /// <param name="onlySetVersion">to be able to only change the 'version' tag of an scenario</param>
        /// <returns>converted scenario to next build</returns>
        public abstract string convert(string scenario, bool onlySetVersion = false);


        protected ScenEdit mainApp;
        /// <summary>
        /// Every converter created resets the direct-to-new-convention flag, so a conversion chain
        /// always starts from the old convention until something sets the flag again.
        /// </summary>
        public VersionConverter(ScenEdit _mainApp)
        {
            mainApp = _mainApp;
            Params.GO_DIRECT_TO_NEW_USER_CONVENTION = false;
        }
    }
    /// <summary>
    /// Exceptin thrown when something goes wrong while converting version 7 scenario to version 9
    /// </summary>
    class ScenarioConversionException : Exception
    {
        /// <summary>
        /// Carries only a message; callers catch it to report a failed conversion step.
        /// </summary>
        public ScenarioConversionException(string msg)
            : base(msg)
        {
        }
    }
}
