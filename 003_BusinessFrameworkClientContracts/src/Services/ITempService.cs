/*
 * Contract, tagged with the singleton lifetime, that produces temporary file names; the overloads
 * take no argument, an extension, or a prefix and an extension.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencySingleton)]
public interface ITempService
{
    string GetTempFileName();

    string GetTempFileName(string extension);

    string GetTempFileName(string prefix, string extension);
}
