using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies that service should be automatically registered
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        /// <param name="lifetime">Specifies lifetime of service.</param>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped is the default when no lifetime is given.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Returns defined lifetime of service
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Name of the factory method used to create instance of service.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }
}
