/*
 * Two attributes with no members, allowed on classes and interfaces. Only their presence carries
 * meaning, since they hold no data.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryParameterAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
internal sealed class AsResolveFactoryServiceAttribute : Attribute
{
}
