namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Defines lifetime of service
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        /// <summary>
        /// Scoped service.
        /// </summary>
        ResolveDependencyScoped = 1,

        /// <summary>
        /// Only single instance of service.
        /// </summary>
        ResolveDependencySingleton = 2
    }
}
