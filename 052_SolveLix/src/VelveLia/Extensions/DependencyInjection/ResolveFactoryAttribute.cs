/*
 * Declares internal marker attributes and a lifetime enum that annotate classes, interfaces,
 * constructors and parameters for dependency resolution and factory generation. They only carry
 * data and have no behavior of their own, and every lifetime parameter defaults to scoped.
 */
using System.Runtime.CompilerServices;

namespace VelveLia.Extensions.DependencyInjection;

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
/// AllowMultiple lets one class declare several factory contract interfaces.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
internal sealed class ResolveFactoryContractAttribute : Attribute
{
    public ResolveFactoryContractAttribute(Type interfaceTypeDefinition)
    {
        InterfaceTypeDefinition = interfaceTypeDefinition;
        // Parameter casting is on by default, and callers clear it through the named property.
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

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryParameterAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryServiceAttribute : Attribute
{
}

/// <summary>
/// Allowed on interfaces as well as classes, as ITreeItemModel uses it.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryParameterAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryServiceAttribute : Attribute
{
}

/// <summary>
/// Values start at 1, so a default(ResolveDependencyLifetime) of 0 matches neither member.
/// </summary>
internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2,
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute : Attribute
{
    public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }
    
    /// <summary>
    /// Stays null unless a custom factory method name is set.
    /// </summary>
    public string? CustomFactoryMethodName { get; set; }
}

/// <summary>
/// Inherited = false keeps this marker from passing to derived classes.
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
