/*
 * Scoped or singleton lifetime; numbering starts at 1, so 0 names neither.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
