/*
 * Declares marker attributes and a lifetime enum for dependency-injection tooling. The attributes
 * only store their constructor and property values and have no logic of their own. MappedExtractor
 * in this program carries ResolveFactory, and its manager parameter carries
 * ResolveFactoryParameter.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Applies to classes only; the lifetime defaults to the scoped member when it is omitted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }
        
        /// <summary>
        /// False unless it is set in the attribute usage.
        /// </summary>
        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// May be applied several times to one class, each time naming one interface type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts as true and stays true unless the usage sets it to false
            // explicitly.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Carries no data; its presence on a constructor is the whole signal.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    /// <summary>
    /// Carries no data and can mark constructor parameters only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)] 
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {
        }
    }

    /// <summary>
    /// Also a data-free parameter marker, so it is told apart from the one above only by its type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)] 
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Unlike the parameter markers, this one and the next target the class or interface type
    /// itself.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// The lifetime defaults to scoped, and CustomFactoryMethodName stays null unless it is set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class ResolveDependencyAttribute : Attribute
    {
        public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public string CustomFactoryMethodName { get; set; }
    }

    /// <summary>
    /// With Inherited set to false, reflection does not report this attribute on classes derived
    /// from the marked one.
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
    /// AllowMultiple keeps its default of false, so an assembly carries this attribute at most
    /// once; the method is named by a string.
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
    /// Values start at 1, so default(ResolveDependencyLifetime), which is 0, matches neither
    /// member.
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
