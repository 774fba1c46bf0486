namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    /// <summary>
    /// Indicates that the class should be resolved as factory.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Defaults to scoped when no lifetime is given.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        /// <summary>
        /// Resolve dependency lifetime
        /// </summary>
        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Settable only as a named argument and false unless set.
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }
}
