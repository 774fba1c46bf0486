/*
 * Class attribute carrying a lifetime that defaults to scoped, plus a flag that stays false unless
 * set where the attribute is applied.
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
