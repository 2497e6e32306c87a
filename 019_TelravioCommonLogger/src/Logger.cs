/*
 * Turns each logging call into a Serilog event that carries a CloudEvent-style envelope. Every
 * public level method records its calling assembly and the compiler-supplied caller name, then
 * hands off to one of two Write overloads. These fill a LogEntry from Config and attach it,
 * together with the assembly location, as the properties the file template prints. The Serilog
 * logger is taken from the process-wide Log.Logger at construction, so LoggerFactory must install
 * the configured pipeline before this class is created. Dispose flushes and closes that shared
 * pipeline.
 */
using Telravio.Common.Logger.Enums;
using Telravio.Common.Logger.Models;
using Telravio.Common.Logger.Utils;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Telravio.Common.Logger
{
    public class Logger : ILogger, IDisposable
    {
        /// <summary>
        /// A snapshot of Log.Logger taken in the constructor. If Log.Logger is replaced later, this
        /// instance keeps writing to the logger it captured.
        /// </summary>
        private Serilog.ILogger serilogLogger;

        /// <summary>
        /// Configuration object that the logger is setup up with
        /// </summary>
        public Configuration Config { get; private set; }

        internal Logger(Configuration configuration)
        {
            serilogLogger = Serilog.Log.Logger;
            Config = configuration;
        }

        /// <summary>
        /// NoInlining keeps this frame on the stack so Assembly.GetCallingAssembly resolves to the
        /// caller's assembly. If the method were inlined into its caller, the reported assembly
        /// would be one level further out. The compiler fills in memberName and sourceFilePath at
        /// the call site.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Debug(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Debug, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, formatParams, customEventData);
        }

        /// <summary>
        /// Like the overload above, except the exception goes to Serilog as the event's exception,
        /// and the template prints it under Exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Debug(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Debug, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, exception, formatParams, customEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Error, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, formatParams, customEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Error(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Error, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, exception, formatParams, customEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Info(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            // Info maps to LoggingLevel.Information rather than to a level of its own name.
            Write(LoggingLevel.Information, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, formatParams, customEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Info(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Information, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, exception, formatParams, customEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Warn(string format, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Warning, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, formatParams, customEventData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Warn(string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null, [CallerMemberName] string memberName = "", [CallerFilePath] string sourceFilePath = "")
        {
            Write(LoggingLevel.Warning, Assembly.GetCallingAssembly(), ResolveMethodName(memberName, sourceFilePath), format, exception, formatParams, customEventData);
        }

        /// <summary>
        /// Writes log event to log file without an exception
        /// </summary>
        /// <param name="level"></param>
        /// <param name="assembly"></param>
        /// <param name="methodName"></param>
        /// <param name="format"></param>
        /// <param name="formatParams"></param>
        /// <param name="customEventData"></param>
        private void Write(LoggingLevel level, Assembly assembly, string methodName, string format, IEnumerable<object> formatParams = null, object customEventData = null)
        {
            // A new Guid on each call gives every event its own Id, and SessionId comes from
            // Config, so all events from one Config share it. The entry and its ToString() are
            // built before Serilog checks the minimum level, so calls that get filtered out still
            // pay this cost.
            var logEntry = new LogEntry()
            {
                SpecVersion = Constants.CLOUD_EVENT_SPEC_VERSION,
                Source = $"{Constants.CLOUD_EVENT_SOURCE_PREFIX}.{Config.ApplicationName}",
                Subject = Constants.CLOUD_EVENT_SUBJECT,
                Id = Guid.NewGuid().ToString(),
                DataContentType = Constants.CLOUD_EVENT_DATA_CONTENT_TYPE,
                SessionId = Config.SessionId,
                CallerName = methodName,
                Data = customEventData
            };
            // ForContext stores the values under the keys the entry template reads. A null
            // formatParams stays null rather than becoming an empty array.
            serilogLogger
                .ForContext(Constants.LOG_EVENT_ASSEMBLY_PROPERTY, assembly.Location)
                .ForContext(Constants.LOG_EVENT_DATA_PROPERTY, logEntry.ToString())
                .Write(level.SerilogLoggingLevel(), format, formatParams?.ToArray());
        }

        /// <summary>
        /// Writes log event to log file that includes an exception
        /// </summary>
        /// <param name="level"></param>
        /// <param name="assembly"></param>
        /// <param name="methodName"></param>
        /// <param name="format"></param>
        /// <param name="exception"></param>
        /// <param name="formatParams"></param>
        /// <param name="customEventData"></param>
        private void Write(LoggingLevel level, Assembly assembly, string methodName, string format, Exception exception, IEnumerable<object> formatParams = null, object customEventData = null)
        {
            // Built exactly like the overload above; the only difference is that the Serilog call
            // below also passes the exception.
            var logEntry = new LogEntry()
            {
                SpecVersion = Constants.CLOUD_EVENT_SPEC_VERSION,
                Source = $"{Constants.CLOUD_EVENT_SOURCE_PREFIX}.{Config.ApplicationName}",
                Subject = Constants.CLOUD_EVENT_SUBJECT,
                Id = Guid.NewGuid().ToString(),
                DataContentType = Constants.CLOUD_EVENT_DATA_CONTENT_TYPE,
                SessionId = Config.SessionId,
                CallerName = methodName,
                Data = customEventData
            };
            serilogLogger
                .ForContext(Constants.LOG_EVENT_ASSEMBLY_PROPERTY, assembly.Location)
                .ForContext(Constants.LOG_EVENT_DATA_PROPERTY, logEntry.ToString())
                .Write(level.SerilogLoggingLevel(), exception, format, formatParams?.ToArray());
        }

        /// <summary>
        /// Appends FileName to Constructor or Finalize method if that's what was called. This is done since it is hard to tell what class's constructor is called without it
        /// </summary>
        /// <param name="memberName"></param>
        /// <param name="filePath"></param>
        private string ResolveMethodName(string memberName, string filePath)
        {
            // Example: a constructor in a file compiled at C:\src\Models\Widget.cs reports .ctor,
            // and this returns Widget.cs, while an ordinary method such as Save is returned
            // unchanged. The split uses the running platform's separator, so a path recorded with
            // a different separator comes back whole.
            return (memberName == Constants.CONSTRUCTOR || memberName == Constants.STATIC_CONSTRUCTOR || memberName == Constants.DESTRUCTOR)
                ? filePath.Split(Path.DirectorySeparatorChar).Last()
                : memberName;
        }

        /// <summary>
        /// A second call does no harm to the local fields. Any logging call after Dispose throws a
        /// NullReferenceException, because Write reads Config first.
        /// </summary>
        public void Dispose()
        {
            (serilogLogger as IDisposable)?.Dispose();
            // CloseAndFlush acts on the process-wide Log.Logger, not on this instance, so it also
            // ends output for any other Logger that captured the same pipeline.
            Serilog.Log.CloseAndFlush();
            serilogLogger = null;

            Config = null;
        }
    }
}
