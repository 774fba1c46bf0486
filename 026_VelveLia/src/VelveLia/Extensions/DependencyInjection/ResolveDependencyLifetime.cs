namespace VelveLia.Extensions.DependencyInjection
{
    /// <summary>
    /// Defines object lifetime when resolved in resolver/factory
    /// </summary>
    internal enum ResolveDependencyLifetime
    {
        /// <summary>
        /// As scoped dependency
        /// </summary>
        ResolveDependencyScoped = 0x0001,
        
        /// <summary>
        /// As singleton dependency
        /// </summary>
        ResolveDependencySingleton = 0x0002
    }
}
