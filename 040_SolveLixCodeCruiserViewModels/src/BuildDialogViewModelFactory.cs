/*
 * Creates the build dialog view model for a given solution. From the provider it resolves dialog
 * commands, validation, the window service, the export and build factory, a typed logger, the
 * export module manager, export settings and sign-in.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.ViewModels.Build;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class BuildDialogViewModelFactory : IBuildDialogViewModelFactory
    {
        private readonly IServiceProvider			_provider;


        public BuildDialogViewModelFactory(IServiceProvider provider)
        {
            this._provider = provider;
        }


        //Methods (Public)
        BuildDialogViewModel IBuildDialogViewModelFactory.Create(Solution solution)
        {
            // The solution is passed through unchecked. ValidationViewModel is requested as a
            // concrete type, and ILogger<BuildDialogViewModel> comes from the logging extensions,
            // so logging must be registered in the container for this call to succeed.
            return (new BuildDialogViewModel(
                solution,
                _provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                _provider.GetRequiredService<ValidationViewModel>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExportAndBuildViewModelFactory>(),
                _provider.GetRequiredService<ILogger<BuildDialogViewModel>>(),
                _provider.GetRequiredService<CodeCruiser.Services.Contracts.Export.IExportModuleManager>(),
                _provider.GetRequiredService<Data.Settings.ISolutionExportSettingsService>(),
                _provider.GetRequiredService<SolveLix.Services.Contracts.ISignInService>()));
        }
    }
}
