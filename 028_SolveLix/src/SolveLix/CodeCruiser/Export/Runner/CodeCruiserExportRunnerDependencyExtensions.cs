namespace SolveLix.CodeCruiser.Export.Runner
{
    using Microsoft.Extensions.DependencyInjection;
    public static class CodeCruiserExportRunnerDependencyExtensions
    {
        /// <summary>
        /// Empty for now; the runner registers nothing of its own.
        /// </summary>
        public static void AddCodeCruiserExportRunnerDependencies(this IServiceCollection services)
        {
        }
    }
}
