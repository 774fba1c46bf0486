/*
 * Defines two lifetime values as distinct bit flags, 1 and 2.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1 << 0,
        ResolveDependencySingleton = 1 << 1,
    }
}
