using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace BusinessFramework.Client.Contracts.DataObjects.Attributes
{
    /// <summary>
    /// The property is not shown as a grid column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class GridInvisibleAttribute : Attribute
    {
        private static readonly ConcurrentDictionary<Type, IReadOnlyCollection<string>> Cache = new();

        /// <summary>
        /// Names of the public properties of the type that carry the attribute.
        /// </summary>
        public static IReadOnlyCollection<string> Get(Type type) => Cache.GetOrAdd(type, MarkedProperties<GridInvisibleAttribute>);

        internal static IReadOnlyCollection<string> MarkedProperties<TAttribute>(Type type) where TAttribute : Attribute
        {
            return new HashSet<string>(type.GetProperties().Where(p => IsDefined(p, typeof(TAttribute), true)).Select(p => p.Name));
        }
    }

    /// <summary>
    /// The property, or every object of the class, is skipped when two objects are compared.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class NotComparedAttribute : Attribute
    {
        private static readonly ConcurrentDictionary<Type, IReadOnlyCollection<string>> Cache = new();

        /// <summary>
        /// Names of the public properties of the type that carry the attribute.
        /// </summary>
        public static IReadOnlyCollection<string> Get(Type type) => Cache.GetOrAdd(type, GridInvisibleAttribute.MarkedProperties<NotComparedAttribute>);
    }
}
