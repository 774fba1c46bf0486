/*
 * Registers a scoped factory that builds an initialization export context for a solution. The
 * factory takes the template service and the field expression processor from the same service
 * provider.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Data;

public static class CodeCruiserExportDataDependencyExtensions
{
    public static void AddCodeCruiserExportDataDependencies(this IServiceCollection services)
    {
        services.Add(new ServiceDescriptor(typeof(IInitializationExportContextFactory), typeof(InitializationExportContextFactory), ServiceLifetime.Scoped));
    }
}

internal sealed class InitializationExportContextFactory(System.IServiceProvider provider) : IInitializationExportContextFactory
{
    InitializationExportContext IInitializationExportContextFactory.Create(SolveLix.CodeCruiser.Data.Solution solution)
    {
        // GetRequiredService throws if either service is not registered, so both must be
        // registered alongside this factory.
        return new InitializationExportContext(solution, provider.GetRequiredService<Contracts.Templates.ITemplateService>(), provider.GetRequiredService<SolveLix.CodeCruiser.Data.Contracts.Expressions.Services.IFieldExpressionProcessor>());
    }
}
