using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Sql
{
    public static class CodeCruiserServicesSqlDependencyExtensions
    {
        /// <summary>
        /// The SQL registrations themselves are made in SqlDependencyConfiguration.
        /// </summary>
        public static void AddCodeCruiserServicesSqlDependencies(this IServiceCollection services)
        {
            SqlDependencyConfiguration.Configure(services);
        }
    }
}
