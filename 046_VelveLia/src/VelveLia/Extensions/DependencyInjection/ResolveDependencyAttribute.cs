/*
 * Gives a class or interface the lifetime it should be resolved with, scoped by default, plus an
 * optional factory method name that stays null unless set.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class ResolveDependencyAttribute : Attribute
{
    public ResolveDependencyAttribute(ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
    {
        Lifetime = lifetime;
    }

    public ResolveDependencyLifetime Lifetime { get; }

    public string? CustomFactoryMethodName { get; set; }
}
