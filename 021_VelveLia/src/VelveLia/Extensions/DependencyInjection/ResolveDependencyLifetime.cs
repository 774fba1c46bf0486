/*
 * Lists the two lifetimes the resolve attributes accept, defaulting to scoped.
 */
namespace VelveLia.Extensions.DependencyInjection
{
    enum ResolveDependencyLifetime
    {
        /// <summary>
        /// Numbering starts at 1, so a zero value matches no member.
        /// </summary>
        ResolveDependencyScoped = 1,
        ResolveDependencySingleton = 2
    }
}
