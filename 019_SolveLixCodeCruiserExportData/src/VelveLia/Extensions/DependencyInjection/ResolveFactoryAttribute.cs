/*
 * Marks a class as a factory. It stores a lifetime, scoped by default, and a flag to skip
 * generating an interface.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class)]
sealed class ResolveFactoryAttribute: Attribute
{
    public ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public bool SkipGenerateInterface
    {
        get;
        set;
    }

    public ResolveDependencyLifetime Lifetime
    {
        get;
    }
}
