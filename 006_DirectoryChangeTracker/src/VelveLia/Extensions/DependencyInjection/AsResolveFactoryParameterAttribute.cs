/*
 * Marker attribute for classes and interfaces; it takes no constructor arguments and stores no
 * data.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    internal sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {
        }
    }
}
