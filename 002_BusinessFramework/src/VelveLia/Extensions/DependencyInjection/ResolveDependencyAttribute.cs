/*
 * Declares marker attributes and a lifetime enum for dependency registration. Classes or
 * interfaces can be marked for resolution or ignored, each with a scoped or singleton lifetime. An
 * assembly can name a dependencies method. The attributes only hold their constructor arguments
 * and settable properties.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyLifetime Lifetime { get; }
        public string CustomFactoryMethodName { get; set; }

        /// <summary>
        /// The lifetime defaults to scoped when none is given.
        /// </summary>
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
    }

    /// <summary>
    /// Inherited = false, so a subclass of an ignored class is not ignored through inheritance.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyLifetime Lifetime { get; }

        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
    }

    [AttributeUsage(AttributeTargets.Assembly)]
    sealed class ResolveAssemblyAttribute : Attribute
    {
        private readonly string _dependenciesMethod;

        public string DependenciesMethod => _dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            _dependenciesMethod = dependenciesMethod;
        }
    }

    /// <summary>
    /// Values start at 1, so default(ResolveDependencyLifetime) is 0 and matches neither member.
    /// </summary>
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
