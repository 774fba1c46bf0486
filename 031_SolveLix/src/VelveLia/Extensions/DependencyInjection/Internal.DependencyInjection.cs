/*
 * Attribute declarations for the VelveLia dependency-injection conventions. They carry data only:
 * lifetimes, a contract interface type, flags and a method name. They hold no behavior of their
 * own. Each AttributeUsage limits where an attribute may be placed; for example, the parameter
 * markers apply only to parameters, and ResolveAssemblyAttribute applies only to assemblies.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Omitting the argument selects ResolveDependencyScoped, the same default used by
        /// ResolveDependencyAttribute and ResolveDependencyIgnoreAttribute.
        /// </summary>
        public ResolveFactoryAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; }
    }
    /// <summary>
    /// AllowMultiple lets one class carry several contract attributes, each naming a different
    /// interface definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(
            Type interfaceTypeDefinition)
        {
            this.InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts as true, while AllowNotSupportedMethods keeps the bool default
            // of false unless set in the attribute usage.
            this.CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }
    }
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
    }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited = false means derived classes do not pick this attribute up from their base
    /// through inherited lookup.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        /// <summary>
        /// Set only by the constructor and exposed read-only through DependenciesMethod.
        /// </summary>
        private readonly string dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod => dependenciesMethod;
    }
    /// <summary>
    /// Members start at 1, so default(ResolveDependencyLifetime), which is zero, matches neither
    /// named lifetime.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
