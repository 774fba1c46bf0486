/*
 * Builds the custom code extraction dialog view model from three caller-supplied paths. It adds
 * the custom code service and the dialog commands, both resolved from the provider.
 */
using System;
using SolveLix.CodeCruiser.Services.Contracts.Export;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class ExtractCustomCodeDialogViewModelFactory : IExtractCustomCodeDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ExtractCustomCodeDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods

        ExtractCustomCodeDialogViewModel IExtractCustomCodeDialogViewModelFactory.Create(string exportPath,
            string originPath, string customCodePath)
        {
            // The paths keep the order export, origin, custom code in both the signature and this
            // call. Swapping two of them would still compile, because all three are strings.
            return new ExtractCustomCodeDialogViewModel(exportPath, originPath, customCodePath,
                _provider.GetRequiredService<ICustomCodeService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());
        }
#endregion
    }
