/*
 * Registers placeholder implementations of the message box and message dialog services; the
 * message box service is one shared instance, the dialog service one per scope.
 */
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Services.Dummy;
using Microsoft.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts
{
	public static class BusinessFrameworkClientContractsDependencyExtensions
	{
		public static void AddBusinessFrameworkClientContractsDependencies(
			this IServiceCollection services)
		{
			services.AddSingleton<IMessageBoxService, DummyMessageBoxService>();
			services.AddScoped<IMessageDialogService, DummyMessageDialogService>();
		}
	}
}
