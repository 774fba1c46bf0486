using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    /// <summary>
    /// Extension methods for dependency injection
    /// </summary>
    public static class CodeCruiserExportDatabaseMySQLDependencyExtensions
    {
        /// <summary>
        /// Add service dependencies
        /// </summary>
        /// <param name="services">Services collection.</param>
        public static void AddCodeCruiserExportDatabaseMySQLDependencies(this IServiceCollection services)
        {
        }
    }
}
