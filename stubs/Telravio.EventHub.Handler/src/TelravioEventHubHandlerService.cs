// Stand-in for the Telravio event hub client (Telravio.EventHub.Handler). The event hub is an
// outside server; this stand-in sends nowhere: every event completes at once without leaving the
// process.
using System;
using System.Reflection;
using System.Threading.Tasks;

namespace Telravio.EventHub.Handler.Services.TelravioEventHubHandler
{
    public partial class TelravioEventHubHandlerService
    {
        private static readonly object InstanceLock = new object();
        private static TelravioEventHubHandlerService _instance;

        private TelravioEventHubHandlerService() { }

        /// <summary>The shared instance.</summary>
        public static TelravioEventHubHandlerService Instance(Assembly applicationAssembly = null)
        {
            lock (InstanceLock)
            {
                return _instance ?? (_instance = new TelravioEventHubHandlerService());
            }
        }

        public Task SendClickUserInteractionEventAsync(object sender, Type type)
        {
            return Task.CompletedTask;
        }

        public Task SendApplicationSessionStartEventAsync()
        {
            return Task.CompletedTask;
        }
    }
}
