/*
 * Class-only marker attribute carrying a dependency lifetime, scoped unless given, and an
 * interface-skip flag that starts false.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class)]
internal sealed class ResolveFactoryAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped) : Attribute
{
    public bool SkipGenerateInterface { get; set; } = false;

    public ResolveDependencyLifetime Lifetime { get; } = lifetime;
}
