using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Register this service as service that can be passed as Resolve Factory constructor parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        public AsResolveFactoryParameterAttribute()
        {
        }
    }
}
