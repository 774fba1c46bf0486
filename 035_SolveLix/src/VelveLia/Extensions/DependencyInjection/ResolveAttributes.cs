using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// Members start at 1, so a default zero value matches neither lifetime.
/// </summary>
internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2
}

/// <summary>
/// Ignore constructor.
/// </summary>
[AttributeUsage(AttributeTargets.Constructor)]
internal sealed class ResolveFactoryIgnoreCtorAttribute : Attribute;

/// <summary>
/// Define constructor paramater: Non service.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryParameterAttribute : Attribute;

/// <summary>
/// Define constructor paramater: Specification.
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryServiceAttribute : Attribute;

/// <summary>
/// Defines the provided constructor parameter as a non-service defintion.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryParameterAttribute : Attribute;

/// <summary>
/// Defines the provided constructor parameter as a service defintion.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryServiceAttribute : Attribute;

// ReSharper disable once RedundantAttributeUsageProperty
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute(Type interfaceTypeDefinition) : Attribute
{
    /// <summary>
    /// AllowMultiple lets one class implement several factory contracts, each with its own
    /// attribute instance.
    /// </summary>
    public Type InterfaceTypeDefinition { get; } = interfaceTypeDefinition;
    /// <summary>
    /// Defaults to true; it must be set to false explicitly to turn casting off.
    /// </summary>
    public bool CastParameters { get; set; } = true;
    public bool AllowNotSupportedMethods { get; set; }
}

/// <summary>
/// Without an argument the lifetime is scoped, as it is for the other lifetime-taking attributes.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;

    /// <summary>
    /// Will not generate any interfaces if set to true (Except for contracts)
    /// </summary>
    public bool SkipGenerateInterface { get; set; }
}

[AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
internal sealed class ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;
    /// <summary>
    /// Null unless set, which leaves registration to the default constructor path.
    /// </summary>
    public string CustomFactoryMethodName { get; set; }
}

/// <summary>
/// Inherited is false, so derived classes are still picked up unless they carry this attribute
/// themselves.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;
}

/// <summary>
/// Names the extension method that the generator emits for the assembly's registrations.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class ResolveAssemblyAttribute(string dependenciesMethod) : Attribute
{
    public string DependenciesMethod { get; } = dependenciesMethod;
}
