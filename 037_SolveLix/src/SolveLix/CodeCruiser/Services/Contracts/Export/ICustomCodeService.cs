/*
 * Declares a service that moves custom code between an export path, an origin path and a custom
 * code path, with most calls taking an ITrace. Import comes in two forms: one returns a
 * CustomCodeImportReport, the other a bool with non-info messages in an out array.
 */
using SolveLix.Common.Logging;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// Asks for singleton lifetime instead of the scoped default of ResolveDependencyAttribute.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ICustomCodeService
    {
        void CopyExportOrigin(ITrace trace, string exportPath, string originPath);

        CustomCodeImportReport ImportWithReport(ITrace trace, string exportPath, string originPath, string customCodePath);

        bool Import(ITrace trace, string exportPath, string originPath, string customCodePath, out string[] nonInfoMessages);

        bool Export(ITrace trace, string exportPath, string originPath, string customCodePath);

        string[] GetExcludedFolders();

        string[] GetExcludedExtensions();

        bool CanBeExported(string exportPath, string originPath);

        string[] GetExcludedFiles();
    }
}
