using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Sql
{
    public static class SqlDependencyConfiguration
    {
        /// <summary>
        /// The factory needs IDatabasePlatformSwitcher from the same container.
        /// </summary>
        public static void Configure(IServiceCollection services)
        {
            services.AddSingleton<IDeploySqlScriptServiceFactory, DeploySqlScriptServiceFactory>();
        }
    }
}
