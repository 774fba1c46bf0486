using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Excludes constructor from creation list
/// </summary>
[AttributeUsage(AttributeTargets.Constructor)]
sealed class ResolveFactoryIgnoreCtorAttribute : Attribute
{
}
