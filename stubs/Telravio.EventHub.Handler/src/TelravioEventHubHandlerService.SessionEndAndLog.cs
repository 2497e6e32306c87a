// Stand-in for the Telravio event hub client (Telravio.EventHub.Handler): the session-end and
// log events SimDesigner sends, and the enums of the event models they carry
// (Zalrevel.Events.Models.Enums). Like the rest of this stand-in, nothing leaves the process.
using System;
using System.Threading.Tasks;
using Zalrevel.Events.Models.Enums;

namespace Zalrevel.Events.Models.Enums
{
    /// <summary>Severity of a generic log event.</summary>
    public enum LogLevel
    {
        Error,
    }

    /// <summary>Why an application session ended.</summary>
    public enum AppEndCause
    {
        UserExited,
        HardwareOrSoftwareFailure,
    }
}

namespace Telravio.EventHub.Handler.Services.TelravioEventHubHandler
{
    public partial class TelravioEventHubHandlerService
    {
        public Task SendGenericLogEventAsync(LogLevel level, string message, Exception exception = null)
        {
            return Task.CompletedTask;
        }

        public Task SendApplicationSessionEndEventAsync(AppEndCause cause)
        {
            return Task.CompletedTask;
        }
    }
}
