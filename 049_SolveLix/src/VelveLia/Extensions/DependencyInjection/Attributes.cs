/*
 * Declares internal attributes that configure dependency registration and factory resolution. They
 * hold values only, such as lifetimes, an interface type definition, flags and a method name, and
 * contain no behaviour of their own.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
/// The lifetime falls back to scoped when none is given.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
internal sealed class ResolveFactoryAttribute(
    ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;
    public bool SkipGenerateInterface { get; set; }
}

/// <summary>
/// AllowMultiple lets one class list several interface contracts.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute(Type interfaceTypeDefinition) : Attribute
{
    public Type InterfaceTypeDefinition { get; } = interfaceTypeDefinition;
    /// <summary>
    /// Defaults to true unless it is set explicitly.
    /// </summary>
    public bool CastParameters { get; set; } = true;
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

/// <summary>
/// Applies to classes and interfaces, with a scoped lifetime unless one is passed.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute(
    ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;

    public string CustomFactoryMethodName { get; set; }
}

/// <summary>
/// Inherited = false keeps the attribute from applying to derived classes.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ResolveDependencyIgnoreAttribute(
    ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;
}

/// <summary>
/// Placed on the assembly, it names a method by string.
/// </summary>
[AttributeUsage(AttributeTargets.Assembly)]
internal sealed class ResolveAssemblyAttribute(string dependenciesMethod) : Attribute
{
    public string DependenciesMethod { get; } = dependenciesMethod;
}
