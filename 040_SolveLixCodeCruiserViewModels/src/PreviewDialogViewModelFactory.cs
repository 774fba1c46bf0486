/*
 * Creates the preview dialog view model with nine services resolved from the provider: the dialog
 * commands, command factory, export module manager, solution service, open dialog service, export
 * settings, settings, windows and sign-in services. Each call builds a new dialog view model, and
 * resolution happens at call time rather than when the factory is constructed.
 */
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Export;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PreviewDialogViewModelFactory : IPreviewDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public PreviewDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Arguments follow the constructor's parameter order; GetRequiredService throws
        /// InvalidOperationException on the first unregistered service, so no dialog is created
        /// unless all nine resolve.
        /// </summary>
        PreviewDialogViewModel IPreviewDialogViewModelFactory.Create()
        {
            return new PreviewDialogViewModel(_provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                                              _provider.GetRequiredService<ICommandFactory>(),
                                              _provider.GetRequiredService<IExportModuleManager>(),
                                              _provider.GetRequiredService<IViewModelSolutionService>(),
                                              _provider.GetRequiredService<IOpenDialogService>(),
                                              _provider.GetRequiredService<ISolutionExportSettingsService>(),
                                              _provider.GetRequiredService<ISettingsService>(),
                                              _provider.GetRequiredService<IWindowsService>(),
                                              _provider.GetRequiredService<ISignInService>());
        }
    }
}
