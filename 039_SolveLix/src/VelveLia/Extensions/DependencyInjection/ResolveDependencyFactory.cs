/*
 * Declares attributes for factory-based dependency registration. One marks factory classes with a
 * lifetime and a switch that turns interface generation off. Another names contract interfaces,
 * and the rest are data-free markers for constructors, parameters and types.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class)]
    internal sealed class ResolveFactoryAttribute : Attribute
    {
        public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) => Lifetime = lifetime;
        public ResolveDependencyLifetime Lifetime { get; }
        public bool SkipGenerateInterface { get; set; } = false;
    }
    /// <summary>
    /// AllowMultiple lets one class name several contract interfaces. CastParameters defaults to
    /// true and AllowNotSupportedMethods to false.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    internal sealed class ResolveFactoryContractAttribute : Attribute
    {
        public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
        {
            InterfaceTypeDefinition = interfaceTypeDefinition;
            CastParameters = true;
        }
        public Type InterfaceTypeDefinition { get; }
        public bool CastParameters { get; set; }
        public bool AllowNotSupportedMethods { get; set; }
    }
    [AttributeUsage(AttributeTargets.Constructor)]
    internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }
    /// <summary>
    /// This marker and the ones below carry no data, so only their presence on a target can be
    /// observed.
    /// </summary>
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
