using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies that Resolve Factory constructor must not be taken into account when checking possible matches.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }
}
