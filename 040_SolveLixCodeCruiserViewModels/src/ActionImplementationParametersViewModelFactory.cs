/*
 * Creates the parameters view model for action implementations. Its four collaborators are
 * resolved from the service provider on each call, not when the factory is constructed.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ActionImplementationParametersViewModelFactory : IActionImplementationParametersViewModelFactory
    {
        private readonly IServiceProvider			_provider;



		/// <summary>
		/// Only the provider is kept. Services are looked up in Create, so the instance each call
		/// gets depends on how that service is registered.
		/// </summary>
		public ActionImplementationParametersViewModelFactory(IServiceProvider provider)
		{
            this._provider = provider;
        }

        ActionImplementationParametersViewModel IActionImplementationParametersViewModelFactory.Create()
        {
            // GetRequiredService throws InvalidOperationException when a service is not
            // registered, so a missing registration shows up on the first Create call.
            return(new ActionImplementationParametersViewModel(
                _provider.GetRequiredService<ISolutionService>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>()));
        }
    }
}
