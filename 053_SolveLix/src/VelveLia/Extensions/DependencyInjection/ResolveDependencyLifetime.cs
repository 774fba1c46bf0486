namespace VelveLia.Extensions.DependencyInjection;

/// <summary>
///     Resolve lifetime
/// </summary>
enum ResolveDependencyLifetime
{
    /// <summary>
    /// Values start at 1, so a default (zero) value matches neither lifetime.
    /// </summary>
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2
}
