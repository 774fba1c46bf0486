/*
 * Class or interface attribute carrying a lifetime, which is scoped unless one is passed. It also
 * has an optional custom factory method name, which stays null unless set as a named argument.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute : Attribute
{
    public ResolveDependencyAttribute(
        ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }

    public string? CustomFactoryMethodName { get; set; }
}
