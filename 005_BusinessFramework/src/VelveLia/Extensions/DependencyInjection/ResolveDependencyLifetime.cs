/*
 * Lists the two lifetimes that the dependency attributes accept.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    internal enum ResolveDependencyLifetime
    {
        /// <summary>
        /// Values start at 1, so a default-initialized value matches neither member.
        /// </summary>
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
