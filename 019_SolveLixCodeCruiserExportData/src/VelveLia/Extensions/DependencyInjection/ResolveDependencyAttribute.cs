/*
 * Marks a class or interface for dependency resolution with a lifetime and an optional custom
 * factory method name. The lifetime defaults to scoped.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
sealed class ResolveDependencyAttribute: Attribute
{
    public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public string CustomFactoryMethodName { get; set; }

    public ResolveDependencyLifetime Lifetime { get; }
}

/// <summary>
/// Explicit values start at 1, so default(ResolveDependencyLifetime) is 0 and matches neither
/// member.
/// </summary>
internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2,
}
