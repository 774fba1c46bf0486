using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace SolveLix.Common.Serialization
{
    /// <summary>
    /// Attaches serialization contexts to a <see cref="JsonSerializerOptions"/> instance, keyed by
    /// the context interface they are registered under. The contexts ride in an entry of
    /// <see cref="JsonSerializerOptions.Converters"/>, so a copy made with
    /// <c>new JsonSerializerOptions(options)</c> keeps them.
    /// </summary>
    public static class SerializationContextExtensions
    {
        /// <summary>
        /// Registers one context under three interfaces it implements.
        /// </summary>
        public static void AddSerializationContext<T1, T2, T3>(this JsonSerializerOptions options, ISerializationContext context)
            where T1 : ISerializationContext
            where T2 : ISerializationContext
            where T3 : ISerializationContext
        {
            Add(options, typeof(T1), context);
            Add(options, typeof(T2), context);
            Add(options, typeof(T3), context);
        }

        /// <summary>
        /// Throws when no context was registered under T for these options.
        /// </summary>
        public static T GetSerializationContext<T>(this JsonSerializerOptions options) where T : ISerializationContext
        {
            if (options?.Converters.OfType<ContextHolder>().FirstOrDefault() is { } holder && holder.Contexts.TryGetValue(typeof(T), out var context))
                return (T)context;
            throw new InvalidOperationException($"Serialization context '{typeof(T).Name}' is not registered on these options.");
        }

        private static void Add(JsonSerializerOptions options, Type type, ISerializationContext context)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (!type.IsInstanceOfType(context))
                throw new ArgumentException($"Context does not implement '{type.Name}'.", nameof(context));
            var holder = options.Converters.OfType<ContextHolder>().FirstOrDefault();
            if (holder == null)
                options.Converters.Add(holder = new ContextHolder());
            holder.Contexts[type] = context;
        }

        /// <summary>
        /// Carries the contexts inside the options; it converts nothing.
        /// </summary>
        private sealed class ContextHolder : JsonConverter<ContextHolder>
        {
            public readonly ConcurrentDictionary<Type, ISerializationContext> Contexts = new();

            public override ContextHolder Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options) => throw new NotSupportedException();

            public override void Write(Utf8JsonWriter writer, ContextHolder value, JsonSerializerOptions options) => throw new NotSupportedException();
        }
    }
}
