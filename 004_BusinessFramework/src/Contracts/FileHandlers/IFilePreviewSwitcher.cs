/*
 * Singleton-registered contract for previewing a file; FilePreviewSwitcher implements it.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Contracts.FileHandlers;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IFilePreviewSwitcher
{
    void Show(string file, bool waitClose = false);
}
