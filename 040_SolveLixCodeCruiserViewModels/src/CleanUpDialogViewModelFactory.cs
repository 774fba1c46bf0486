/*
 * Creates the clean-up dialog view model for a solution, giving it the solution cleanup service
 * and the dialog commands from the provider.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Services.Contracts.Maintaince;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class CleanUpDialogViewModelFactory : ICleanUpDialogViewModelFactory
    {
        private readonly IServiceProvider			_provider;


        public CleanUpDialogViewModelFactory(IServiceProvider provider)
        {
            this._provider = provider;
        }


        //Methods (Public)
        CleanUpDialogViewModel ICleanUpDialogViewModelFactory.Create(Solution solution)
        {
            // The solution is passed on unchecked. Both services are resolved on every call, so
            // their lifetimes follow the container registration.
            return new CleanUpDialogViewModel(
                solution,
                _provider.GetRequiredService<ISolutionCleanupService>(),
                _provider.GetRequiredService<ICodeCruiserDialogCommands>());
        }
    }
}
