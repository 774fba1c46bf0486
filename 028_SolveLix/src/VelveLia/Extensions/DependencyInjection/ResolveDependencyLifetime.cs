/*
 * The lifetimes used by the resolve attributes. Values start at 1, so a default-initialized value
 * of 0 matches neither member.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    internal enum ResolveDependencyLifetime
    {
        ResolveDependencyScoped = 1,

        ResolveDependencySingleton
    }
}
