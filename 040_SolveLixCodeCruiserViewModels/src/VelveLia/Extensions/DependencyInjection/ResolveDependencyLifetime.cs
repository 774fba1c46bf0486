/*
 * Names two lifetimes numbered 1 and 2, so the enum's default value 0 matches neither.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
