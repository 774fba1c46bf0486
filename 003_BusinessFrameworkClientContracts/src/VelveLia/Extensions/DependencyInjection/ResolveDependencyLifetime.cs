/*
 * Two lifetimes for resolving dependencies, scoped and singleton; zero names neither.
 */
namespace VelveLia.Extensions.DependencyInjection;

internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 1,
    ResolveDependencySingleton = 2
}
