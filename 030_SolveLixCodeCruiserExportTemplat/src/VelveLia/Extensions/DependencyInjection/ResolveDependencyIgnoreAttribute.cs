namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Indicates that resolving service for the interface should be ignored.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
	{
        /// <summary>
        /// Not inherited, so each derived class must carry its own marker to be ignored.
        /// </summary>
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Resolve dependency lifetime
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }
    }
}
