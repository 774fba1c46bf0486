/*
 * Defines a member-less, parameter-only attribute, a separate type from
 * ResolveFactoryParameterAttribute with the same placement rule.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection
{
    [AttributeUsage(AttributeTargets.Parameter)]
    internal sealed class ResolveFactoryServiceAttribute : Attribute
    {
    }
}
