using SimDesigner.DataModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SimDesigner.Controls
{
    /// <summary>
    /// Member names match the Graphviz layout programs of the same names. dot is 0 and the default.
    /// </summary>
    public enum GraphvizTypeEnum
    {
        dot = 0,
        neato,
        sfdp,
    }

    /// <summary>
    /// None is 0, so a fresh value means no error.
    /// </summary>
    public enum GraphvizErrorEnum
    {
        /// <summary>
        /// No errors (default)
        /// </summary>
        None,

        /// <summary>
        /// Not elevated to Administrator
        /// </summary>
        NotElevated,

        /// <summary>
        /// Automation has not been installed
        /// </summary>
        NoAutomation,

        /// <summary>
        /// IO exception
        /// </summary>
        IOException,

        /// <summary>
        /// Directory not found
        /// </summary>
        DirectoryNotFound,

        /// <summary>
        /// Another exception has been thrown
        /// </summary>
        Exception
    }

    interface ILayoutItem
    {
        string Name { get; }

        Point Position { get; set; }

        double Width { get; }
        double Height { get; }

        void ApplyPosition();
    }
}
