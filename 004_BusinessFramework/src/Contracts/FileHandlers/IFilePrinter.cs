/*
 * Singleton printer for its listed extensions. FilePrinterSwitcher picks one by the lowercased
 * file extension and passes every print argument through unchanged.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Contracts.FileHandlers;

[ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface IFilePrinter
{
    string FilePrinterName { get; }
    string[] SupportedExtensions { get; }

    void Print(string file, string printerName, short numberOfCopies, bool collate, int fromPage, int toPage, string destinationPath = null);
}
