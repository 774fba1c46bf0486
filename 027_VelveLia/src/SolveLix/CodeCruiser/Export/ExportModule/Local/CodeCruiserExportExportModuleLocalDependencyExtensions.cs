/*
 * Provides an IServiceCollection extension method for the local export module whose body registers
 * nothing.
 */
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.ExportModule.Local
{
    public static class CodeCruiserExportExportModuleLocalDependencyExtensions
    {
        public static void AddCodeCruiserExportExportModuleLocalDependencies(this IServiceCollection services)
        {
        }
    }
}
