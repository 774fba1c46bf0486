/*
 * Declares internal attributes that carry dependency-registration settings on classes, interfaces
 * and assemblies, with lifetimes drawn from the enum at the end. Lifetime defaults to scoped.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Left null unless set with a named argument.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited = false, so a subclass of a marked class does not carry this attribute.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only through DependenciesMethod.
        /// </summary>
        private string _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod => _dependenciesMethod;
    }

    enum ResolveDependencyLifetime
    {
        /// <summary>
        /// Numbering starts at 1, so default(ResolveDependencyLifetime), 0, matches no named
        /// member.
        /// </summary>
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
