/*
 * Singleton previewer for its listed extensions. FilePreviewSwitcher matches these against
 * lowercased extensions that include the dot.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Contracts.FileHandlers;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IFilePreviewer
{
    string FilePreviewerName { get; }
    string[] SupportedExtensions { get; }

    void Show(string file, bool waitClose = false);
}
