using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Marks class as target of resolve factory dependency
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveFactoryAttribute"/> class.
        /// </summary>
        /// <param name="lifetime">The lifetime.</param>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Scoped unless the caller passes a lifetime.
            this.Lifetime = lifetime;
        }

        /// <summary>
        /// Gets the lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
        
        /// <summary>
        /// Gets or sets a value indicating whether to add a need to generate public interface with all construtors in the resolver or not
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }
}
