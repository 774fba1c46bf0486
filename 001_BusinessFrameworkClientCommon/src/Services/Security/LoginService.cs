using System;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Services.Security;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Common.Services.Security
{
	/// <summary>
	/// Signs a session in through the login dialog. With integrated security the dialog starts with
	/// the Windows account name, otherwise with the session's last login.
	/// </summary>
	public sealed class LoginService : ILoginService
	{
		public LoginService(bool integratedSecurity, ILogger<LoginService> logger, ILoginDialogService loginDialogService)
		{
			IntegratedSecurity = integratedSecurity;
			Logger = logger;
			LoginDialogService = loginDialogService;
		}

		private bool IntegratedSecurity { get; }
		private ILogger<LoginService> Logger { get; }
		private ILoginDialogService LoginDialogService { get; }

		public bool Login(ISession session)
		{
			var lastLogin = IntegratedSecurity ? Environment.UserDomainName + "\\" + Environment.UserName : session.LoginName;
			var result = LoginDialogService.ShowDialog(session, lastLogin);
			Logger.LogInformation("Login to {Server}: {Result}", session.RootUri, result ? "signed in" : "cancelled");
			return result;
		}
	}
}
