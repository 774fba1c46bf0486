using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient;

namespace SolveLix.CodeCruiser.Export.Data.Legacy;

/// <summary>
/// Registers the legacy wizard GUI generator.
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
        services.TryAddSingleton<IGUIGenerator, GUIGenerator>();
    }
}
