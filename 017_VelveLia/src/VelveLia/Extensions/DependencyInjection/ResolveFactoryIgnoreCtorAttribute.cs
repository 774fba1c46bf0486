/*
 * Marker attribute with no data, usable only on constructors.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Constructor)]
    sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
    {
    }
}
