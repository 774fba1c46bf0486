/*
 * Declares internal attributes and a lifetime enum that mark classes, interfaces, constructors,
 * parameters and the assembly with dependency-resolution and factory settings. The types only
 * store values given where they are applied, such as a lifetime, a contract interface type,
 * boolean switches or a method name, and run no logic themselves. Because they carry no access
 * modifier, they are internal and can be applied only within this assembly.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Numbering starts at 1, so default(ResolveDependencyLifetime), value 0, matches neither
    /// member.
    /// </summary>
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2,
    }

    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        /// <summary>
        /// Lifetime defaults to the scoped value when the attribute is applied without arguments,
        /// and SkipGenerateInterface stays false unless set by name.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one class list several contract interface types, one attribute each.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts true, while AllowNotSupportedMethods keeps its default of
            // false.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }
        public bool CastParameters { get; set; }
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// This and the following marker attributes carry no data, so only their presence on the target
    /// matters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        /// <summary>
        /// Stays null unless set by name where the attribute is applied.
        /// </summary>
        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited = false keeps the mark from applying to classes derived from the marked one.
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
        /// Set once in the constructor and exposed read-only through DependenciesMethod.
        /// </summary>
        private readonly string dependenciesMethod;

        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            this.dependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod
        {
            get { return this.dependenciesMethod; }
        }
    }
}
