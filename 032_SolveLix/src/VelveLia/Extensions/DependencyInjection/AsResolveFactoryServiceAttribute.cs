/*
 * Data-free marker attribute limited to classes and interfaces, applicable at most once on each.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryServiceAttribute : Attribute
    {
        public AsResolveFactoryServiceAttribute()
        {
        }
    }
}
