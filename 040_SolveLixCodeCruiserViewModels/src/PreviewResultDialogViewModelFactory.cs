/*
 * Builds the preview-result dialog view model from a solution and an export result that the caller
 * supplies. The only service it adds is the dialog-commands service, which it takes from the
 * container each time Create runs.
 */
using System;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PreviewResultDialogViewModelFactory : IPreviewResultDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public PreviewResultDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Only reachable through an IPreviewResultDialogViewModelFactory reference, because it is
        /// an explicit implementation. GetRequiredService throws InvalidOperationException if no
        /// ICodeCruiserDialogCommands is registered.
        /// </summary>
        Dialogs.PreviewResultDialogViewModel IPreviewResultDialogViewModelFactory.Create(SolveLix.CodeCruiser.Data.Solution solution, SolveLix.CodeCruiser.ExportModule.Contracts.IExportResult exportResult)
        {
            return new Dialogs.PreviewResultDialogViewModel(solution, exportResult, _provider.GetRequiredService<Contracts.Dialogs.ICodeCruiserDialogCommands>());
        }
    }
}
