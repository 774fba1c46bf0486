/*
 * Declares the attributes for marking a class that gets a resolve factory, as Session is marked,
 * with a lifetime and an option to skip interface generation. It also defines a multi-use contract
 * attribute and empty marker attributes for constructors, parameters, classes and interfaces.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class)]
    sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; }
        
        /// <summary>
        /// The lifetime defaults to scoped, which is what a bare [ResolveFactory] on Session gets.
        /// </summary>
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            Lifetime = lifetime;
        }
    }
    
    /// <summary>
    /// AllowMultiple lets one class list several interface definitions. CastParameters is set to
    /// true in the constructor, while AllowNotSupportedMethods starts false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    sealed class ResolveFactoryContractAttribute : Attribute
    {
        public Type InterfaceTypeDefinition { get; }
        
        public bool CastParameters { get; set; }
        
        public bool AllowNotSupportedMethods { get; set; }
        
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;

            CastParameters = true;
        }

    }
    
    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute { }

    
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute { }
    
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute { }
    
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryServiceAttribute : Attribute { }
}
