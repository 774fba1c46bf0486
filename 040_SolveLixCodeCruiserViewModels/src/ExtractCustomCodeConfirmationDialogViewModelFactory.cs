/*
 * Builds the confirmation dialog view model for extracting custom code. It passes the two
 * caller-given paths straight through and resolves the command factory, dialog commands, windows
 * service and open-dialog service from the provider.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ExtractCustomCodeConfirmationDialogViewModelFactory : IExtractCustomCodeConfirmationDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ExtractCustomCodeConfirmationDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods

        ExtractCustomCodeConfirmationDialogViewModel IExtractCustomCodeConfirmationDialogViewModelFactory.Create(
            string exportPath, string customCodePath)
        {
            // The two path strings go to the constructor unchanged, and nothing here checks them
            // for null or empty. A service missing from the container throws
            // InvalidOperationException, so the dialog is either fully wired or not built.
            return new ExtractCustomCodeConfirmationDialogViewModel(exportPath, customCodePath,
                _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<IOpenDialogService>());
        }
#endregion
    }
