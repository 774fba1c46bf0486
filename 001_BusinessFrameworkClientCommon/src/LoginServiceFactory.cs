/*
 * Creates a new LoginService on each call, combining the caller's integrated-security flag with a
 * logger and a login dialog service resolved from the factory's provider at that moment;
 * GetRequiredService throws if either of them is not registered.
 */
using System;
using BusinessFramework.Client.Common.Services.Security;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Common
{
	internal sealed class LoginServiceFactory : ILoginServiceFactory
	{
		private readonly IServiceProvider _provider;

		public LoginServiceFactory(IServiceProvider provider)
		{
			_provider = provider;
		}

		LoginService ILoginServiceFactory.Create(bool integratedSecurity)
		{
			return new LoginService(integratedSecurity, _provider.GetRequiredService<ILogger<LoginService>>(), _provider.GetRequiredService<ILoginDialogService>());
		}
	}
}
