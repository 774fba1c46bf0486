/*
 * Class attribute with a lifetime that is scoped by default. SkipGenerateInterface stays false
 * unless it is set as a named argument.
 */
using System;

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
