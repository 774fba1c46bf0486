/*
 * Marker for parameters; it takes no arguments and stores nothing.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {
        }
    }
}
