/*
 * Class-only marker, not inherited by subclasses, that carries a lifetime defaulting to scoped.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Resolve implementation ignore
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
sealed class ResolveDependencyIgnoreAttribute : Attribute
{
    /// <summary>
    /// Omitting the argument yields ResolveDependencyScoped, whose value is 1.
    /// </summary>
    public ResolveDependencyIgnoreAttribute(
        ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        => Lifetime = lifetime;

    public ResolveDependencyLifetime Lifetime { get; }
}
