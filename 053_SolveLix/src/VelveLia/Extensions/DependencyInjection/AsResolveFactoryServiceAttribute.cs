using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Works as ResolveFactoryServiceAttribute, but for the parameters types
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
sealed class AsResolveFactoryServiceAttribute : Attribute
{
}
