using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Works as ResolveFactoryParameterAttribute, but for the parameters types
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
sealed class AsResolveFactoryParameterAttribute : Attribute
{
}
