using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Marks a class to generate a factory for it
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Defaults to a scoped lifetime when none is given.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Gets the factory lifetime
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Skip generate interface for the factory automatically
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }
}
