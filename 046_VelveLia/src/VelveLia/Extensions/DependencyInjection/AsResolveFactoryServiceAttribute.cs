/*
 * Data-free marker attribute for classes and interfaces; its meaning comes solely from being
 * present.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryServiceAttribute : Attribute
{
    public AsResolveFactoryServiceAttribute()
    {
    }
}
