using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FeatureServices.Services;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using OpenFeature;

namespace FeatureServices
{
    /// <summary>
    /// The application's feature flags. The flag key is the member's name; a flag that is not set
    /// is off.
    /// </summary>
    public enum AppFeature
    {
        LittleAnneCompatibilityCheckEnabled,
        NewaAges,
    }

    /// <summary>Tells whether a feature is switched on.</summary>
    public interface IFeatureService
    {
        bool IsEnabled(AppFeature feature);
    }

    /// <summary>
    /// Application-wide access to the feature service, set once at startup. Before Initialize every
    /// feature is off.
    /// </summary>
    public static class FeaturesManager
    {
        static IFeatureService service;

        public static void Initialize(IFeatureService featureService)
        {
            service = featureService ?? throw new ArgumentNullException(nameof(featureService));
        }

        public static bool IsEnabled(AppFeature feature) => service != null && service.IsEnabled(feature);
    }

    public static class FeatureServicesExtensions
    {
        /// <summary>Registers IFeatureService, evaluated through the OpenFeature API's provider.</summary>
        public static IServiceCollection AddFeatureServices(this IServiceCollection services)
        {
            services.AddSingleton(Api.Instance.GetClient("SimDesigner"));
            services.AddSingleton<IFeatureService, FeatureService>();
            return services;
        }
    }

    /// <summary>
    /// OpenFeature provider that reads flags from a JSON file: an object whose members are flag
    /// keys and whose values are booleans, e.g. { "NewaAges": true }. The file
    /// is read when the provider is set.
    /// </summary>
    public sealed class JsonFileProvider : FeatureProvider
    {
        readonly string path;
        Dictionary<string, JToken> flags = new Dictionary<string, JToken>();

        public JsonFileProvider(string path)
        {
            this.path = path;
        }

        public override Task InitializeAsync(EvaluationContext context, CancellationToken cancellationToken = default)
        {
            var read = new Dictionary<string, JToken>();
            foreach (var property in JObject.Parse(File.ReadAllText(path)).Properties())
                read[property.Name] = property.Value;
            flags = read;
            return Task.CompletedTask;
        }

        Task<ResolutionDetails<T>> Resolve<T>(string flagKey, T defaultValue, JTokenType type)
        {
            if (!flags.TryGetValue(flagKey, out var token))
                return Task.FromResult(new ResolutionDetails<T>(flagKey, defaultValue, ErrorType.FlagNotFound, Reason.Error));
            if (token.Type != type)
                return Task.FromResult(new ResolutionDetails<T>(flagKey, defaultValue, ErrorType.TypeMismatch, Reason.Error));
            return Task.FromResult(new ResolutionDetails<T>(flagKey, token.ToObject<T>(), reason: Reason.Static));
        }

        public override Task<ResolutionDetails<bool>> ResolveBooleanValueAsync(string flagKey, bool defaultValue, EvaluationContext context = null, CancellationToken cancellationToken = default) => Resolve(flagKey, defaultValue, JTokenType.Boolean);
    }
}

namespace FeatureServices.Services
{
    /// <summary>Evaluates a feature as the boolean flag named after it, off by default.</summary>
    public sealed class FeatureService : IFeatureService
    {
        readonly FeatureClient client;

        public FeatureService(FeatureClient client)
        {
            this.client = client;
        }

        public bool IsEnabled(AppFeature feature)
            => client.GetBooleanValueAsync(feature.ToString(), false).GetAwaiter().GetResult();
    }
}
