/*
 * Internal attributes for the VelveLia dependency injection namespace, plus the lifetime enum they
 * take. They mark classes, interfaces, constructors, parameters and assemblies, and each attribute
 * only records its arguments for whatever inspects it later.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Applies to classes only; the lifetime defaults to scoped, and SkipGenerateInterface is an
    /// optional named flag.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one class carry several contracts, each naming an interface type
    /// definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts as true, and a named argument can turn it off.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }
        public bool CastParameters { get; set; }
        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Marker for constructors; it takes no arguments.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    /// <summary>
    /// Marker for a single parameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Marker for a single parameter, kept apart from ResolveFactoryParameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Marker for classes and interfaces; in this code it is applied to IDatabasePlatformManager,
    /// IDatabaseConnectionSettings and IDatabaseObjectSettings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Marker for classes and interfaces, kept apart from AsResolveFactoryParameter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Lifetime defaults to scoped; the interfaces in this code that carry it all pass singleton.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        /// <summary>
        /// Optional name of a custom factory method, null unless set.
        /// </summary>
        public string? CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// Inherited = false, so a class derived from a marked class does not carry this attribute
    /// itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class ResolveDependencyIgnoreAttribute : Attribute
    {
        public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
    }

    /// <summary>
    /// Applies at assembly level and stores a method name as a string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    internal sealed class ResolveAssemblyAttribute : Attribute
    {
        public ResolveAssemblyAttribute(string dependenciesMethod)
        {
            DependenciesMethod = dependenciesMethod;
        }

        public string DependenciesMethod { get; }
    }

    /// <summary>
    /// The values start at 1, so default(ResolveDependencyLifetime) is 0, which matches neither
    /// member.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
