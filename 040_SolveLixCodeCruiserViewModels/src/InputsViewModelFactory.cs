/*
 * Creates the view model for an action's inputs and supplies it with the command factory, window
 * service, exception logging service and wizard action defaults dialog factory from the provider.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class InputsViewModelFactory : IInputsViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public InputsViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Each call resolves the four services again and returns a new InputsViewModel; a missing
        /// registration makes GetRequiredService throw InvalidOperationException before
        /// construction.
        /// </summary>
        InputsViewModel IInputsViewModelFactory.Create()
        {
            return new InputsViewModel(_provider.GetRequiredService<ICommandFactory>(),
                                       _provider.GetRequiredService<IWindowsService>(),
                                       _provider.GetRequiredService<IExceptionLogService>(),
                                       _provider.GetRequiredService<IWizardActionDefaultsDialogViewModelFactory>());
        }
    }
}
