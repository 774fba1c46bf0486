using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies interface of service that is used by resolver
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveDependencyAttribute"/> class.
        /// </summary>
        /// <param name="lifetime">The lifetime.</param>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped unless the caller passes a lifetime; CustomFactoryMethodName is null unless
            // set.
            this.Lifetime = lifetime;
        }

        /// <summary>
        /// Gets the lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Gets or sets the name of the custom factory method.
        /// </summary>
        /// <value>
        /// The name of the custom factory method.
        /// </value>
        public string CustomFactoryMethodName { get; set; }
    }
}
