/*
 * Registers the client's connection services on an IServiceCollection, then adds the server
 * services. The message box and culture services are singletons; the ISession, its HTTP client
 * factory and the controller client factory are scoped. None of the delegates is called here. Each
 * runs when its service is first resolved in a scope, with that scope's provider, so the root URI,
 * credentials and timeout can come from other registrations.
 */
using System;
using BusinessFramework.Client.Common.Services;
using BusinessFramework.Client.Connection;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Services.Dummy;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace SolveLix.CodeCruiser.Service.Client.ServerServices
{
   public static partial class DependencyInjectionConfig
   {
      /// <summary>
      /// The same registrations as the registrator overload, on Microsoft.Extensions.DependencyInjection:
      /// "per session" is one DI scope. A console run has no one to answer message boxes, so they are
      /// dropped there.
      /// </summary>
      public static void Configure(IServiceCollection services, Func<IServiceProvider, string> getRootUriFunc, Func<IServiceProvider, string> getClientIdFunc, Func<IServiceProvider, string> getClientSecretFunc, Func<IServiceProvider, int> getRequestTimeoutFunc, bool isConsoleRun)
      {
         // These checks run at registration, so a missing root URI or timeout delegate fails at
         // startup, not at the first resolution.
         if (getRootUriFunc == null)
         {
            throw new ArgumentNullException(nameof(getRootUriFunc));
         }
         if (getRequestTimeoutFunc == null)
         {
            throw new ArgumentNullException(nameof(getRequestTimeoutFunc));
         }

         if (isConsoleRun)
         {
            services.AddSingleton<IMessageBoxService, DummyMessageBoxService>();
         }
         else
         {
            services.AddSingleton<IMessageBoxService, MessageBoxService>();
         }
         services.AddSingleton<ICultureService, CultureService>();

         // Session needs IODataClientFactory, which the call at the end registers. The order of
         // registration does not matter, because resolution happens later.
         services.AddScoped<ISession>(p => new Session(getRootUriFunc(p), getClientIdFunc(p), getClientSecretFunc(p),
            p.GetRequiredService<IODataClientFactory>(), p.GetRequiredService<IHttpClientFactory>(), p.GetRequiredService<ILogger<Session>>()));
         // The culture name, e.g. "en-US", is read when this factory is built in a scope. A later
         // culture change therefore reaches only factories built in scopes created afterwards.
         services.AddScoped<IHttpClientFactory>(p => new HttpClientFactory(p.GetRequiredService<ICultureService>().CurrentCulture.Name, getRequestTimeoutFunc(p)));
         services.AddScoped<IControllerClientFactory, ControllerClientFactory>();

         services.AddCodeCruiserServiceClientServerServicesDependencies();
      }
   }
}
