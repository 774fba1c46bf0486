using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Resolve parameter ignore attribute
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
sealed class ResolveFactoryParameterAttribute : Attribute
{
}
