/*
 * Marker attribute for parameters, with no data.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Parameter)]
sealed class ResolveFactoryServiceAttribute: Attribute
{
    public ResolveFactoryServiceAttribute()
    {
    }
}
