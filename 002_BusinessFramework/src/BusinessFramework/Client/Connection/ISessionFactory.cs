/*
 * Builds a Session from a server root URI and client credentials. The OData client factory, HTTP
 * client factory and logger that a session also needs are taken from the service provider.
 */
using System;
using System.Net.Http;
using BusinessFramework.Client.Contracts.Connection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Connection
{
    public interface ISessionFactory
    {
        Session Create(string rootUri, string clientId, string clientSecret);
    }
    
    internal sealed class SessionFactory : ISessionFactory
    {
        private readonly IServiceProvider _provider;
        
        public SessionFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// This is an explicit implementation, so Create can only be reached through
        /// ISessionFactory. GetRequiredService throws if any of the three services is missing from
        /// the provider.
        /// </summary>
        Session ISessionFactory.Create(string rootUri, string clientId, string clientSecret)
        {
            return new Session(rootUri, clientId, clientSecret, _provider.GetRequiredService<IODataClientFactory>(), _provider.GetRequiredService<IHttpClientFactory>(),
                _provider.GetRequiredService<ILogger<Session>>());
        }
    }
}
