using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Use this attribute to declare class as a Resolve Factory
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        /// <param name="lifetime">Specifies the lifetime of service instance.</param>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped is the default when no lifetime is given.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Returns lifetime of resolved service.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Specifies if interface should be auto generated or not.
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }
}
