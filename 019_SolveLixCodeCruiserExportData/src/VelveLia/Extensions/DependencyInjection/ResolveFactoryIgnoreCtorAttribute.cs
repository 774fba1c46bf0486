/*
 * Marker attribute for constructors, with no data.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Constructor)]
sealed class ResolveFactoryIgnoreCtorAttribute: Attribute
{
    public ResolveFactoryIgnoreCtorAttribute()
    {
    }
}
