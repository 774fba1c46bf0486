/*
 * Declares internal attributes that carry factory settings. The class-level
 * ResolveFactoryAttribute holds a lifetime and an interface-skip switch.
 * ResolveFactoryContractAttribute, repeatable, names an interface type. The remaining markers hold
 * no data: one marks constructors, two mark parameters as parameters or as services, and two mark
 * whole classes or interfaces the same way.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// AllowMultiple is false, so a class takes at most one; Lifetime defaults to scoped.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// AllowMultiple = true lets one class list several contracts, one attribute per interface
    /// type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {

            InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts true and must be set to false with a named argument, while
            // AllowNotSupportedMethods starts false.
            CastParameters = true;
        }

        public Type InterfaceTypeDefinition { get; }

        public bool CastParameters { get; set; }

        public bool AllowNotSupportedMethods { get; set; }
    }

    /// <summary>
    /// Data-free markers; only their presence on the target is observable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
        public ResolveFactoryIgnoreCtorAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {
        }
    }

    /// <summary>
    /// Type-level counterparts of the parameter markers, applicable to classes and interfaces.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {

        }
    }


}
