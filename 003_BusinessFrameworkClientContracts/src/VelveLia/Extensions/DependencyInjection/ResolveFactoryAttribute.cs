/*
 * Class-only attribute carrying a resolve lifetime, scoped unless one is given, plus a settable
 * flag to skip interface generation.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class)]
internal sealed class ResolveFactoryAttribute(
    ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped
    ) : Attribute
{
    public ResolveDependencyLifetime Lifetime { get; } = lifetime;
    public bool SkipGenerateInterface { get; set; } = false;
}
