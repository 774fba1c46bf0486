/*
 * Two lifetimes, scoped and singleton; zero matches neither named member.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
