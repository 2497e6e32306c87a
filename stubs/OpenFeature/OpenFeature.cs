// Stand-in for the OpenFeature SDK (OpenFeature, with OpenFeature.Providers.Memory), which no
// served package holds: the API singleton, a client, the provider base and the in-memory
// provider, with boolean flags only.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace OpenFeature
{
    /// <summary>Attributes evaluated against (not used by the providers here).</summary>
    public sealed class EvaluationContext
    {
        public static EvaluationContext Empty { get; } = new EvaluationContext();
    }

    public static class ErrorType
    {
        public const string FlagNotFound = "FLAG_NOT_FOUND";
        public const string TypeMismatch = "TYPE_MISMATCH";
    }

    public static class Reason
    {
        public const string Static = "STATIC";
        public const string Default = "DEFAULT";
        public const string Error = "ERROR";
    }

    /// <summary>The outcome of one flag evaluation.</summary>
    public sealed class ResolutionDetails<T>
    {
        /// <summary>
        /// The flag key and variant are dropped here, so only Value, ErrorType and Reason can be
        /// read back. The SDK's ResolutionDetails also keeps the flag key and variant, and types
        /// ErrorType as an enum rather than a string.
        /// </summary>
        public ResolutionDetails(string flagKey, T value, string errorType = null, string reason = null, string variant = null)
        {
            Value = value;
            ErrorType = errorType;
            Reason = reason;
        }

        public T Value { get; }
        public string ErrorType { get; }
        public string Reason { get; }
    }

    /// <summary>Base of every provider: resolves a flag key to a typed value.</summary>
    public abstract class FeatureProvider
    {
        public virtual Task InitializeAsync(EvaluationContext context, CancellationToken cancellationToken = default) => Task.CompletedTask;

        public virtual Task ShutdownAsync(CancellationToken cancellationToken = default) => Task.CompletedTask;

        public abstract Task<ResolutionDetails<bool>> ResolveBooleanValueAsync(string flagKey, bool defaultValue, EvaluationContext context = null, CancellationToken cancellationToken = default);
    }

    /// <summary>The provider in force until another is set: every flag gives the caller's default.</summary>
    public sealed class NoOpProvider : FeatureProvider
    {
        static Task<ResolutionDetails<T>> Default<T>(string key, T value) => Task.FromResult(new ResolutionDetails<T>(key, value, reason: Reason.Default));
        public override Task<ResolutionDetails<bool>> ResolveBooleanValueAsync(string flagKey, bool defaultValue, EvaluationContext context = null, CancellationToken cancellationToken = default) => Default(flagKey, defaultValue);
    }

    /// <summary>Evaluates flags through the provider set on the API.</summary>
    public sealed class FeatureClient
    {
        readonly Api api;

        internal FeatureClient(Api api, string name) { this.api = api; }

        public async Task<bool> GetBooleanValueAsync(string flagKey, bool defaultValue, EvaluationContext context = null, CancellationToken cancellationToken = default)
            => (await GetBooleanDetailsAsync(flagKey, defaultValue, context, cancellationToken).ConfigureAwait(false)).Value;

        public Task<ResolutionDetails<bool>> GetBooleanDetailsAsync(string flagKey, bool defaultValue, EvaluationContext context = null, CancellationToken cancellationToken = default)
            => Evaluate(p => p.ResolveBooleanValueAsync(flagKey, defaultValue, context, cancellationToken), flagKey, defaultValue);

        /// <summary>A provider that throws gives the default value with reason ERROR.</summary>
        async Task<ResolutionDetails<T>> Evaluate<T>(Func<FeatureProvider, Task<ResolutionDetails<T>>> resolve, string flagKey, T defaultValue)
        {
            try
            {
                return await resolve(api.GetProvider()).ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                // The exception's message goes where the error type belongs. The SDK instead
                // reports an error type (GENERAL for an ordinary exception) and keeps the message
                // apart.
                return new ResolutionDetails<T>(flagKey, defaultValue, ex.Message, Reason.Error);
            }
        }
    }

    /// <summary>The process-wide OpenFeature API.</summary>
    public sealed class Api
    {
        FeatureProvider provider = new NoOpProvider();
        readonly object gate = new object();

        public static Api Instance { get; } = new Api();

        Api() { }

        public async Task SetProviderAsync(FeatureProvider featureProvider)
        {
            if (featureProvider == null)
                throw new ArgumentNullException(nameof(featureProvider));
            FeatureProvider old;
            lock (gate)
            {
                old = provider;
                provider = featureProvider;
            }
            await featureProvider.InitializeAsync(EvaluationContext.Empty).ConfigureAwait(false);
            if (old != featureProvider)
                await old.ShutdownAsync().ConfigureAwait(false);
        }

        public FeatureProvider GetProvider()
        {
            lock (gate)
                return provider;
        }

        public FeatureClient GetClient(string name = null) => new FeatureClient(this, name);
    }
}

namespace OpenFeature.Providers.Memory
{
    /// <summary>A flag of the in-memory provider: named variants and the default one.</summary>
    public sealed class Flag<T>
    {
        public Flag(Dictionary<string, T> variants, string defaultVariant)
        {
            Variants = variants;
            DefaultVariant = defaultVariant;
        }

        public Dictionary<string, T> Variants { get; }
        public string DefaultVariant { get; }
    }

    /// <summary>Serves flags held in a dictionary; a missing flag gives the caller's default (FLAG_NOT_FOUND).</summary>
    public sealed class InMemoryProvider : FeatureProvider
    {
        readonly Dictionary<string, object> flags;

        public InMemoryProvider(IDictionary<string, object> flags = null)
        {
            this.flags = flags == null ? new Dictionary<string, object>() : new Dictionary<string, object>(flags);
        }

        Task<ResolutionDetails<T>> Resolve<T>(string flagKey, T defaultValue)
        {
            object flag;
            lock (flags)
                flags.TryGetValue(flagKey, out flag);
            if (flag == null)
                return Task.FromResult(new ResolutionDetails<T>(flagKey, defaultValue, ErrorType.FlagNotFound, Reason.Error));
            // The evaluation context is never consulted, and the default variant is always served.
            // The SDK's Flag can carry a context evaluator that picks the variant.
            if (!(flag is Flag<T> typed) || !typed.Variants.TryGetValue(typed.DefaultVariant, out var value))
                return Task.FromResult(new ResolutionDetails<T>(flagKey, defaultValue, ErrorType.TypeMismatch, Reason.Error));
            return Task.FromResult(new ResolutionDetails<T>(flagKey, value, reason: Reason.Static, variant: typed.DefaultVariant));
        }

        public override Task<ResolutionDetails<bool>> ResolveBooleanValueAsync(string flagKey, bool defaultValue, EvaluationContext context = null, CancellationToken cancellationToken = default) => Resolve(flagKey, defaultValue);
    }
}
