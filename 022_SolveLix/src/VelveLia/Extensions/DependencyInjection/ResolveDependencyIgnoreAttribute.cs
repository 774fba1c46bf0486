using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Specifies that class should not be be treated as service.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        /// <summary>
        /// Creates new instance of attribute.
        /// </summary>
        /// <param name="lifetime">Specifies lifetime of service.</param>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            // Inherited is false, so derived classes are not excluded through their base class.
            Lifetime = lifetime;
        }

        /// <summary>
        /// Returns defined lifetime of service
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }
}
