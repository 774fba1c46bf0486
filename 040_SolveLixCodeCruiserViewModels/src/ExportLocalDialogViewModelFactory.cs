/*
 * Assembles the view model for the local export dialog. It resolves eight services from the
 * provider at call time, covering dialog commands, commands, export modules, the solution, the
 * open dialog, export settings, general settings and windows.
 */
using System;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Data.Settings;
using SolveLix.CodeCruiser.ViewModels.Export;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ExportLocalDialogViewModelFactory : IExportLocalDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ExportLocalDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        ExportLocalDialogViewModel IExportLocalDialogViewModelFactory.Create()
        {
            // The arguments follow the position order of the ExportLocalDialogViewModel
            // constructor, so adding or reordering a dependency means changing both places. Any
            // unregistered service throws InvalidOperationException before a dialog exists.
            return new ExportLocalDialogViewModel(_provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IExportModuleManager>(),
                _provider.GetRequiredService<IViewModelSolutionService>(), _provider.GetRequiredService<IOpenDialogService>(),
                _provider.GetRequiredService<ISolutionExportSettingsService>(), _provider.GetRequiredService<ISettingsService>(),
                _provider.GetRequiredService<IWindowsService>());
        }
#endregion
    }
