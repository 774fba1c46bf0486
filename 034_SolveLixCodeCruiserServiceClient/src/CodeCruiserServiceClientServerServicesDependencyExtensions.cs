using System.Linq;
using BusinessFramework.Client.Common.Services;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.DataObjects.Interfaces;
using BusinessFramework.Client.Contracts.Services;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Service.Client.ServerServices.ActionServices.Server;
using SolveLix.CodeCruiser.Service.Client.ServerServices.Contexts.Server;
using SolveLix.CodeCruiser.Service.Client.ServerServices.DomainModel;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.ActionServices;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.Contexts;
using SolveLix.CodeCruiser.Service.Client.Services.Contracts.DomainModel;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices
{
    public static class CodeCruiserServiceClientServerServicesDependencyExtensions
    {
        /// <summary>
        /// The services of the build server that need no connection settings: the OData client
        /// factory, the server context, the collection managers and the action services. They work in
        /// a scope that also has the ISession that DependencyInjectionConfig.Configure registers.
        /// </summary>
        public static void AddCodeCruiserServiceClientServerServicesDependencies(this IServiceCollection services)
        {
            services.AddSingleton<IODataClientFactory, DomainODataClientFactory>();
            services.AddScoped<IServerContext, ServerContext>();
            services.AddScoped<ICollectionManagersService, CollectionManagersService>();

            // Each manager of DomainModel is one instance per scope, under IObjectCollectionManager<,>
            // and under its own I...CollectionManager.
            var managers = typeof(SysUserCollectionManager).Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsNested && t.Namespace == typeof(SysUserCollectionManager).Namespace);
            foreach (var manager in managers)
            {
                services.AddScoped(manager);
                var contracts = manager.GetInterfaces().Where(i =>
                    i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IObjectCollectionManager<,>) ||
                    i.Namespace == typeof(ISysSettingCollectionManager).Namespace);
                foreach (var contract in contracts)
                {
                    services.AddScoped(contract, p => p.GetRequiredService(manager));
                }
            }

            services.AddScoped<IBuildTaskActionService, BuildTaskActionService>();
            services.AddScoped<ITariffActionService, TariffActionService>();
        }
    }
}
