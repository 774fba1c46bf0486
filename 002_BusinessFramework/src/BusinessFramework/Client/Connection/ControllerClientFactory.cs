/*
 * Makes a ControllerClient for each controller name. Every client it creates shares the session
 * and logger injected into this factory, so all of them talk to the same server with the same
 * credentials.
 */
using BusinessFramework.Client.Contracts.Connection;
using VelveLia.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Connection
{
 
    public sealed class ControllerClientFactory : IControllerClientFactory
    {
        public ControllerClientFactory(ISession session, ILogger<ControllerClient> logger)
        {
            Session = session;
            Logger = logger;
        }

        private ISession Session { get; set; }

        private ILogger<ControllerClient> Logger { get; set; }

        /// <summary>
        /// A new instance is returned on every call; none are cached.
        /// </summary>
        public IControllerClient Create(string controllerName)
        {
            return new ControllerClient(Session, Logger, controllerName);
        }

    }
}
