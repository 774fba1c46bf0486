/*
 * Parameter-only attribute with no members, the same shape as ResolveFactoryParameterAttribute.
 */
using System;

namespace VelveLia.Extensions.DependencyInjection;

[AttributeUsage(AttributeTargets.Parameter)]
internal sealed class ResolveFactoryServiceAttribute : Attribute
{
}
