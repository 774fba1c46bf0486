/*
 * Data-free marker attribute for classes and interfaces; only its presence can convey anything.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryParameterAttribute : Attribute
{
    public AsResolveFactoryParameterAttribute()
    {
    }
}
