using System;

namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     DI factory creator
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
sealed class ResolveFactoryAttribute : Attribute
{
    /// <summary>
    /// Lifetime defaults to scoped when none is given.
    /// </summary>
    public ResolveFactoryAttribute(
        ResolveDependencyLifetime lifetime = ResolveDependencyLifetime.ResolveDependencyScoped)
        => Lifetime = lifetime;

    /// <summary>
    ///     factory lifetime
    /// </summary>
    public ResolveDependencyLifetime Lifetime { get; }

    // ReSharper disable MemberCanBePrivate.Global
    /// <summary>
    ///     Skip generate public interface for factory
    /// </summary>
    public bool SkipGenerateInterface { get; set; }
    // ReSharper restore MemberCanBePrivate.Global
}
