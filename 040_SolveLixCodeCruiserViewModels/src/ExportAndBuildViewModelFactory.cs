/*
 * Each method looks up its dialog's factory in the service provider at the moment of the call and
 * returns whatever that factory creates, passing the solution and export result straight through.
 * Nothing is cached here, so each factory's lifetime follows its container registration.
 * GetRequiredService throws InvalidOperationException when a factory is not registered.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Export;

namespace SolveLix.CodeCruiser.ViewModels
{
    /// <summary>
    /// Hands each export and build dialog over to its own factory, resolved when first asked for.
    /// </summary>
    internal sealed class ExportAndBuildViewModelFactory(IServiceProvider provider) : IExportAndBuildViewModelFactory
    {
        public PreviewDialogViewModel CreatePreview() => provider.GetRequiredService<IPreviewDialogViewModelFactory>().Create();

        public ExportRemoteDialogViewModel CreateExportRemote() => provider.GetRequiredService<IExportRemoteDialogViewModelFactory>().Create();

        public ExportLocalDialogViewModel CreateExportLocal() => provider.GetRequiredService<IExportLocalDialogViewModelFactory>().Create();

        public BuildDialogViewModel CreateBuild(Solution solution) => provider.GetRequiredService<IBuildDialogViewModelFactory>().Create(solution);

        public PreviewResultDialogViewModel CreatPreviewResult(Solution solution, IExportResult exportResult) => provider.GetRequiredService<IPreviewResultDialogViewModelFactory>().Create(solution, exportResult);
    }
}
