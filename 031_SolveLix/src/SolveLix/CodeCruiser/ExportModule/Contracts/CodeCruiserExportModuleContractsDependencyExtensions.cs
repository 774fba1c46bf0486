/*
 * Extension method for the export contracts. Its body is empty, so calling it adds no services.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ExportModule.Contracts
{
    public static class CodeCruiserExportModuleContractsDependencyExtensions
    {
        public static void AddCodeCruiserExportModuleContractsDependencies(this IServiceCollection services)
        {
        }
    }
}
