/*
 * Marks a class with a lifetime. The attribute is not inherited by derived classes.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
sealed class ResolveDependencyIgnoreAttribute: Attribute
{
    public ResolveDependencyIgnoreAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }
}
