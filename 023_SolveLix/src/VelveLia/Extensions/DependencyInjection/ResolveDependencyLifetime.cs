/*
 * Values start at 1, so the default value 0 names neither lifetime.
 */
namespace VelveLia.Extensions.DependencyInjection;

internal enum ResolveDependencyLifetime : int
{
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2
}
