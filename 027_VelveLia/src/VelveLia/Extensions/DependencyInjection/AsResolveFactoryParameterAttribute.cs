/*
 * Declares an attribute for classes and interfaces that takes no arguments and carries no data.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
    sealed class AsResolveFactoryParameterAttribute : Attribute
    {
        public AsResolveFactoryParameterAttribute()
        {}
    }
}
