/*
 * Assembles the view model for the remote export dialog. It resolves the same eight services as
 * the local export factory, plus a sign-in service, each looked up from the provider when Create
 * runs.
 */
using System;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Export;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ExportRemoteDialogViewModelFactory : IExportRemoteDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ExportRemoteDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        ExportRemoteDialogViewModel IExportRemoteDialogViewModelFactory.Create()
        {
            // ISignInService is passed last, after the windows service, and the whole order must
            // track the ExportRemoteDialogViewModel constructor. If any of the nine services is
            // unregistered, InvalidOperationException is thrown and no partly wired dialog is
            // returned.
            return new ExportRemoteDialogViewModel(_provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IExportModuleManager>(),
                _provider.GetRequiredService<IViewModelSolutionService>(), _provider.GetRequiredService<IOpenDialogService>(),
                _provider.GetRequiredService<ISolutionExportSettingsService>(), _provider.GetRequiredService<ISettingsService>(),
                _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ISignInService>());
        }
#endregion
    }
