using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies parameter in Resolve Factory constructor that should be treated as Service that must be registered.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        public ResolveFactoryServiceAttribute()
        {
        }
    }
}
