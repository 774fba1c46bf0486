/*
 * Registers CommandLineParserService as the singleton ICommandLineParserService, so every
 * resolution from the container shares one parser instance and its injected message service.
 */
namespace SolveLix.CodeCruiser.Export.Runner
{
    using Microsoft.Extensions.DependencyInjection;

    using SolveLix.CodeCruiser.Export.Runner.CommandLine;

    public static class CodeCruiserExportRunnerDependencyExtensions
    {
        /// <summary>
        /// Registers the command-line parser that RunConsole resolves.
        /// </summary>
        public static void AddCodeCruiserExportRunnerDependencies(this IServiceCollection services)
        {
            services.AddSingleton<ICommandLineParserService, CommandLineParserService>();
        }
    }
}
