using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Register this service as service that can be injected to Resolve Factory constructor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        public AsResolveFactoryServiceAttribute()
        {
        }
    }
}
