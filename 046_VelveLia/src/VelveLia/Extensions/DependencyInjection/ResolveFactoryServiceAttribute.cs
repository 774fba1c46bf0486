/*
 * Another data-free marker for parameters only; it carries nothing beyond its presence.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryServiceAttribute : Attribute
{
    public ResolveFactoryServiceAttribute()
    {
    }
}
