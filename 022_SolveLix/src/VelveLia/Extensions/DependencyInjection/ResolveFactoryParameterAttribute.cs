using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies parameter in Resolve Factory constructor that should be treated as parameter
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        public ResolveFactoryParameterAttribute()
        {
        }
    }
}
