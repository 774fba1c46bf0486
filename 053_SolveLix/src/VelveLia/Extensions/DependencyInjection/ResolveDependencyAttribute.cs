using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Resolve metadata attribute
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface)]
sealed class ResolveDependencyAttribute : Attribute
{
    /// <summary>
    /// Marks a type for registration; lifetime defaults to scoped, and the singleton-marked compare
    /// interfaces here override that.
    /// </summary>
    public ResolveDependencyAttribute(
        ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        => Lifetime = lifetime;

    /// <summary>
    /// Read-only after construction, so it can be set only through the constructor argument.
    /// </summary>
    public ResolveDependencyLifetime Lifetime { get; }

    // ReSharper disable MemberCanBePrivate.Global
    /// <summary>
    ///     Custom factory name for this interface
    /// </summary>
    /// <remarks>
    ///     Factory (creator) method should have the same argument list (types) as original method,
    ///     so it can be used in the pair with base interface.
    /// </remarks>
    public string CustomFactoryMethodName { get; set; }
    // ReSharper restore MemberCanBePrivate.Global
}
