/*
 * Parameterless parameter-only marker, the same shape as ResolveFactoryParameterAttribute but a
 * separate type.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
        public ResolveFactoryServiceAttribute()
        {
        }
    }
}
