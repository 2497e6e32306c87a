/*
 * Sets up feature flags and dependency injection when the application object is built, then
 * reports session start and end through the event hub handler. The constructor picks a flags.json
 * location and installs either a file-backed or an in-memory OpenFeature provider. It then builds
 * the service provider and hands the resolved feature service to FeaturesManager, so flags are
 * usable before any window exists. OnStartup sends the start event and shuts down with exit code 1
 * if startup throws, and OnExit turns the exit code into an end cause.
 */
using Caliburn.Micro;
using FeatureServices;
using Zalrevel.Events.Models;
using Zalrevel.Events.Models.Enums;
using Telravio.Common.Configs;
using Telravio.EventHub.Handler.Services.TelravioEventHubHandler;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Win32;
using OpenFeature;
using OpenFeature.Providers.Memory;
using SimDesigner.Views;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace SimDesigner
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Gets the <see cref="IServiceProvider"/> instance to resolve application services.
        /// </summary>
        public static IServiceProvider Services { get; private set; }

        public App()
        {
            // Find a good location to store feature flag configuration
            string appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Zalrevel Medical", "TELRAVIO", "Features");
            // Only existence is checked here and nothing creates the folder, so a missing folder
            // means flags.json is looked for next to the executable instead.
            if (!Directory.Exists(appDataPath))
            {
                Log.Error("Failed creating ProgramData directory, falling back to BaseDirectory");
                // Fallback if the directory is missing
                appDataPath = AppDomain.CurrentDomain.BaseDirectory;
            }
            string flagFilePath = Path.Combine(appDataPath, "flags.json");

            // Check if a feature flag file exist, if not a default in-memory provider is used
            if (File.Exists(flagFilePath))
            {
                // The provider is set synchronously so it is in place before the service container
                // and FeaturesManager are created below.
                Api.Instance.SetProviderAsync(new JsonFileProvider(flagFilePath)).GetAwaiter().GetResult();
            }
            else
            {
                Log.Info($"Feature flag file not found at: {flagFilePath}");
                // With an empty in-memory provider, flag lookups find no flag and return the
                // caller's default value.
                Api.Instance.SetProviderAsync(new InMemoryProvider()).GetAwaiter().GetResult();
            }

            // Set up DI container (for the rest of the application)
            ServiceCollection serviceCollection = new ServiceCollection();
            serviceCollection.AddFeatureServices();
            // ValidateOnBuild makes a registration whose dependencies cannot be resolved throw
            // here, at startup, rather than at first use; ValidateScopes rejects scoped services
            // resolved from the root provider.
            Services = serviceCollection.BuildServiceProvider(new Microsoft.Extensions.DependencyInjection.ServiceProviderOptions() { ValidateOnBuild = true, ValidateScopes = true });

            // Set the application-wide feature flag singleton
            FeaturesManager.Initialize(Services.GetRequiredService<IFeatureService>());
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            // The timeouts are built before the try block so the catch handler can use them to
            // bound its wait.
            var cfg = new ConfigStore();
            SharedConfigurations.ITimeouts timeoutsConfig =
                cfg.Build<SharedConfigurations.ITimeouts>();

            try
            {
                // Send start event
                TelravioEventHubHandlerService.Instance(Assembly.GetExecutingAssembly()).SendApplicationSessionStartEventAsync().ConfigureAwait(false);

                base.OnStartup(e);
            }
            catch (Exception ex)
            {
                Log.Error($"Error starting SimDesigner: {ex}");
                // Waits at most WebRequestTimeoutMs for the error report, so a slow network delays
                // shutdown by no more than that.
                TelravioEventHubHandlerService.Instance()
                    .SendGenericLogEventAsync(LogLevel.Error, ex.Message, ex)
                    .Wait(timeoutsConfig.WebRequestTimeoutMs);
                // Exit code 1 makes OnExit report HardwareOrSoftwareFailure instead of UserExited.
                Current.Shutdown(1);
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            AppEndCause cause = e.ApplicationExitCode == 0 ? AppEndCause.UserExited : AppEndCause.HardwareOrSoftwareFailure;
            // Blocks for up to 3000 ms so the end event has a chance to be sent before exit; any
            // nonzero exit code, such as the 1 set by a failed startup, counts as a failure.
            TelravioEventHubHandlerService.Instance().SendApplicationSessionEndEventAsync(cause).Wait(3000);
            base.OnExit(e);
        }
    }
}
