namespace SolveLix.Services.Contracts.Configuration
{
    /// <summary>
    /// Interface for specific storage configuration.
    /// </summary>
    public interface IConfiguration
    {
        /// <summary>
        /// Index of configurator
        /// </summary>
        int ConfigurationIndex { get; set; }

        /// <summary>
        /// Performs storage configuration.
        /// </summary>
        void Configure();
    }
}
