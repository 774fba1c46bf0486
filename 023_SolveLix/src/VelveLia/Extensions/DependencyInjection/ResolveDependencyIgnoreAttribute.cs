/*
 * Class-only attribute with a lifetime that is scoped by default. Inherited = false means
 * reflection does not report it on derived classes.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class, Inherited = false)]
internal sealed class ResolveDependencyIgnoreAttribute : Attribute
{
    public ResolveDependencyIgnoreAttribute(
        ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }
}
