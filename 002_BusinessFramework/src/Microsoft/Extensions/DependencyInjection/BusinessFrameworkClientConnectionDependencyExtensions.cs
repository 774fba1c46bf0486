/*
 * Registers the connection factories with a service collection. IControllerClientFactory and
 * ISessionFactory are both scoped, so each scope gets its own factory instances. SessionFactory
 * resolves IODataClientFactory, IHttpClientFactory and ILogger<Session> when Create is called, so
 * those must also be registered or Create throws.
 */
using BusinessFramework.Client.Connection;
using BusinessFramework.Client.Contracts.Connection;
using VelveLia.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

// ReSharper disable once CheckNamespace
namespace Microsoft.Extensions.DependencyInjection
{
    public static class BusinessFrameworkClientConnectionDependencyExtensions
    {
        public static void AddBusinessFrameworkClientConnectionDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(IControllerClientFactory), typeof(ControllerClientFactory), ServiceLifetime.Scoped));
            services.Add(new ServiceDescriptor(typeof(ISessionFactory), typeof(SessionFactory), ServiceLifetime.Scoped));
        }
    }
}
