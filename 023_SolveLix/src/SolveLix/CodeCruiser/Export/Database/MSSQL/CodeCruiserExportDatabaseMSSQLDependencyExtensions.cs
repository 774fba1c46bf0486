using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    /// <summary>
    /// Extensions for setting up CodeCruiser.Export.Database.MSSQL dependencies in an <see cref="IServiceCollection" />.
    /// </summary>
    public static class CodeCruiserExportDatabaseMSSQLDependencyExtensions
    {
        /// <summary>
        /// Adds CodeCruiser.Export.Database.MSSQL dependencies to an <see cref="IServiceCollection" />.
        /// </summary>
        /// <param name="services">The <see cref="IServiceCollection" /> to add services to.</param>
        public static void AddCodeCruiserExportDatabaseMSSQLDependencies(this IServiceCollection services)
        {

        }
    }
}
