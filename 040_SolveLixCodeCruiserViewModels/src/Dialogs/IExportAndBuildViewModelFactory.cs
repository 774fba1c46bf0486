/*
 * Singleton factory for the export and build dialogs. The preview, remote export and local export
 * dialogs take no arguments, while the build and preview-result dialogs need a Solution.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.ExportModule.Contracts;
using SolveLix.CodeCruiser.ViewModels.Export;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IExportAndBuildViewModelFactory
    {
        PreviewDialogViewModel CreatePreview();

        ExportRemoteDialogViewModel CreateExportRemote();

        ExportLocalDialogViewModel CreateExportLocal();

        BuildDialogViewModel CreateBuild(Solution solution);

        /// <summary>
        /// Pairs a Solution with an IExportResult, so a preview result dialog is created only once
        /// an export result exists.
        /// </summary>
        PreviewResultDialogViewModel CreatPreviewResult(Solution solution, IExportResult exportResult);
    }
}
