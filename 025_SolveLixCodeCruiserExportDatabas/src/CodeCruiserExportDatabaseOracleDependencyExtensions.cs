using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    /// <summary>
    /// Contains extension method to configure services to export
    /// scripts for Oracle platform
    /// </summary>
    public static class CodeCruiserExportDatabaseOracleDependencyExtensions
    {
        /// <summary>
        /// Registers services for Oracle platform
        /// </summary>
        public static void AddCodeCruiserExportDatabaseOracleDependencies(this IServiceCollection services)
        {
        }
    }
}
