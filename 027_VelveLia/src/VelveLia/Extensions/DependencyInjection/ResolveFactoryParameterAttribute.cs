/*
 * Declares an argument-free marker attribute for parameters.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryParameterAttribute : Attribute
    {
        public ResolveFactoryParameterAttribute()
        {}
    }
}
