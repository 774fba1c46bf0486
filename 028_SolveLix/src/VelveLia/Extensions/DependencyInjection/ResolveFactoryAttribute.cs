/*
 * Attributes that mark a class for factory resolution and describe the shape of its factory. The
 * class-level attribute sets a lifetime, scoped by default, and a flag to skip interface
 * generation. Contract attributes can be repeated, and each names an interface type definition
 * together with two behaviour switches. Empty marker attributes tag constructors, parameters, and
 * classes or interfaces as factory parameters or factory services. Every attribute here is
 * internal and only stores data.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(
            ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        {
            this.Lifetime = lifetime;
        }

        public ResolveDependencyLifetime Lifetime { get; }

        public bool SkipGenerateInterface { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets one class carry several contracts, one for each interface definition.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            this.InterfaceTypeDefinition = interfaceTypeDefinition;
            // CastParameters starts as true, so a contract keeps casting unless it is set to
            // false; AllowNotSupportedMethods stays false unless set.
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
}
