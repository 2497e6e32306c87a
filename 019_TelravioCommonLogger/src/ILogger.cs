/*
 * Declares the logging contract: four levels, each with a plain overload and one taking an
 * Exception, plus the Config the logger was built from and Dispose. The caller attributes let C#
 * fill in the calling member's name and source file path. Callers therefore usually pass only the
 * format, plus optional arguments and extra event data.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Telravio.Common.Logger.Models;

namespace Telravio.Common.Logger
{
    /// <summary>
    /// The logger that LoggerFactory hands out; each call writes one JSON line to the log file.
    /// </summary>
    public interface ILogger : IDisposable
    {
        Configuration Config { get; }

        /// <summary>
        /// formatParams is IEnumerable&lt;object&gt;, so a string[] or a List&lt;object&gt; fits,
        /// but a List&lt;int&gt; does not convert. A call such as Debug("x", ex) binds to the
        /// Exception overload.
        /// </summary>
        void Debug(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Debug(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Error(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Error(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Info(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Info(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Warn(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
        void Warn(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "");
    }
}
