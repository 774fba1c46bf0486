using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Resolve parameter as service
/// </summary>
[AttributeUsage(AttributeTargets.Parameter)]
sealed class ResolveFactoryServiceAttribute : Attribute
{
}
