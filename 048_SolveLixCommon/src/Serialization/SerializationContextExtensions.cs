using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace SolveLix.Common.Serialization
{
    /// <summary>
    /// Attaches serialization contexts to a <see cref="JsonSerializerOptions"/> instance, keyed by
    /// the context interface they are registered under.
    /// </summary>
    public static class SerializationContextExtensions
    {
        private static readonly ConditionalWeakTable<JsonSerializerOptions, ConcurrentDictionary<Type, ISerializationContext>> Contexts = new();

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
            if (options != null && Contexts.TryGetValue(options, out var map) && map.TryGetValue(typeof(T), out var context))
                return (T)context;
            throw new InvalidOperationException($"Serialization context '{typeof(T).Name}' is not registered on these options.");
        }

        private static void Add(JsonSerializerOptions options, Type type, ISerializationContext context)
        {
            if (options == null) throw new ArgumentNullException(nameof(options));
            if (!type.IsInstanceOfType(context))
                throw new ArgumentException($"Context does not implement '{type.Name}'.", nameof(context));
            Contexts.GetOrCreateValue(options)[type] = context;
        }
    }
}
