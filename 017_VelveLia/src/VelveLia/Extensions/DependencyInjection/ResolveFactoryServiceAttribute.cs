/*
 * Marker attribute with no data, usable only on parameters.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Parameter)]
    sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }
}
