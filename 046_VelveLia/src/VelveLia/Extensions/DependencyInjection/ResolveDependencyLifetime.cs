/*
 * The two lifetimes start at 1, so a default zero value matches neither.
 */
namespace VelveLia.Extensions.DependencyInjection;

internal enum ResolveDependencyLifetime
{
    ResolveDependencyScoped = 1,

    ResolveDependencySingleton = 2
}
