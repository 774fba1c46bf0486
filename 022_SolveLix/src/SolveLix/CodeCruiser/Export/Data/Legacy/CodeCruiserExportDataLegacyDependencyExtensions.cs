using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Data.Legacy;

/// <summary>
/// Nothing is registered here; the method body is empty.
/// </summary>
public static class CodeCruiserExportDataLegacyDependencyExtensions
{
    /// <summary>
    /// Adds the code cruiser export data legacy dependencies to the service collection.
    /// </summary>
    /// <param name="services">The services.</param>
    public static void AddCodeCruiserExportDataLegacyDependencies(
        this IServiceCollection services)
    {
    }
}
