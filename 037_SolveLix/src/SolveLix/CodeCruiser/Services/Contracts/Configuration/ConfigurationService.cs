using System;
using System.IO;
using System.Reflection;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Services.Contracts.Configuration
{
    /// <summary>
    /// Lays the designer's folders out under the user's documents and application data; each
    /// folder is created on first read.
    /// </summary>
    public sealed class ConfigurationService : IConfigurationService
    {
        private readonly IEnvironmentService _environmentService;

        public ConfigurationService(IEnvironmentService environmentService)
        {
            _environmentService = environmentService;
        }

        public string ProjectsPath => PathHelper.CreateDirectory(Path.Combine(_environmentService.MyDocumentsPath, "Projects"));

        public string SolutionLayoutPath => PathHelper.CreateDirectory(Path.Combine(_environmentService.UserApplicationDataPath, "SolutionLayout"));

        public string RecentSolutionsFullPath =>
            PathHelper.CreateDirectory(new FileInfo(Path.Combine(_environmentService.UserApplicationDataPath, "RecentSolutions.json"))).FullName;

        /// <summary>
        /// A beta build carries "beta" in the informational version of the entry assembly, e.g.
        /// "2.1.0-beta.3".
        /// </summary>
        public bool IsBeta =>
            (Assembly.GetEntryAssembly()?.GetCustomAttribute<AssemblyInformationalVersionAttribute>()?.InformationalVersion ?? string.Empty)
            .Contains("beta", StringComparison.OrdinalIgnoreCase);
    }
}
