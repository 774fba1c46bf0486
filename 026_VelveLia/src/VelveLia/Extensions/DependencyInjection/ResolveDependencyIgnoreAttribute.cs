using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies that object is not part of the factory dependency and should not be resolved
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="ResolveDependencyIgnoreAttribute"/> class.
        /// </summary>
        /// <param name="lifetime">The lifetime.</param>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Inherited is false, so a derived class is not ignored unless it carries this
            // attribute itself.
            this.Lifetime = lifetime;
        }

        /// <summary>
        /// Gets the lifetime.
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }
}
