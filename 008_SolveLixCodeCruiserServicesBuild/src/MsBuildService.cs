/*
 * Builds a solution in-process through the MSBuild API. The public BuildSolution turns the
 * configuration enum into an MSBuild configuration name and a default output folder, and wraps an
 * optional application logger in a CompileLogger. It then calls the private overload. That
 * overload settles on a tools version, sets the global properties, sends a "Build" target request
 * to the default build manager and reports whether the overall result was success. A separate
 * registry scan finds the highest installed version from class-name keys.
 */
using Microsoft.Build.Evaluation;
using Microsoft.Build.Framework;
using Microsoft.Build.Execution;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Build
{
    using Common;
    using Contracts.Build;
    using Data.Contracts.Services.Build;

    public sealed class MsBuildService :
        IMsBuildService
    {
        public static string GetHighestInstalledVisualStudioVersion()
        {
            // Get the subkeys of HKEY_CLASSES_ROOT
            RegistryKey classesRootKey = Registry.ClassesRoot;
            IEnumerable<string> subKeyNames = classesRootKey.GetSubKeyNames();

            // Work out which ones match our criteria
            IEnumerable<string> versions =
                from keyName in subKeyNames
                where keyName.StartsWith("visualstudio.dte.", StringComparison.OrdinalIgnoreCase)
                select keyName.Remove(0, "visualstudio.dte.".Length);

            // Orders by numeric version, so "10.0" sorts after "9.0", unlike plain string order. A
            // suffix that isn't a valid version string makes the Version constructor throw when
            // the sequence is enumerated.
            IEnumerable<string> orderedVersions =
                from s in versions
                orderby new Version(s)
                select s;

            // Null when no matching key exists.
            return orderedVersions.LastOrDefault();
        }

        private static string GetConfiguration(BuildConfiguration config)
        {
            switch (config)
            {
                case BuildConfiguration.Debug:
                    return "Debug";
                case BuildConfiguration.Release:
                    return "Release";
                default:
                    throw new ArgumentOutOfRangeException("config", config, null);
            }
        }

        private static string GetConfigurationDefaultPath(BuildConfiguration config)
        {
            switch (config)
            {
                case BuildConfiguration.Debug:
                    return @"bin\Debug";
                case BuildConfiguration.Release:
                    return @"bin\Release";
                default:
                    throw new ArgumentOutOfRangeException("config", config, null);
            }
        }

        // public methods

        public static void Test()
        {
            // The result is discarded.
            GetHighestInstalledVisualStudioVersion();
        }
        
        private static bool BuildSolution(string solutionFilePath, string visualStudioVersion = null,
            string configuration = "Debug", string platform = "Any CPU", string outputPath = @"bin\Debug",
            ILogger[] loggers = null)
        {
            ProjectCollection projectCollection = new ProjectCollection();
            if (string.IsNullOrEmpty(visualStudioVersion))
            {
                visualStudioVersion = VisualStudioHelper.GetHighestInstalledVisualStudioVersion();
            }
            
            // Falls back to the highest toolset in the collection when no version is known or none
            // matches the request. A request for "15.0" with toolsets "4.0" and "14.0" gives
            // "14.0". First throws if the collection has no toolsets.
            if (string.IsNullOrEmpty(visualStudioVersion) || projectCollection.Toolsets.All(ts => ts.ToolsVersion != visualStudioVersion))
            {
                visualStudioVersion =
                    (
                        from ts in projectCollection.Toolsets
                        select ts.ToolsVersion into s
                        orderby new Version(s) descending
                        select s).First();
            }

            // These properties apply to every project in the solution build, and the chosen
            // version also goes into VisualStudioVersion.
            var globalProperties = new Dictionary<string, string>();
            globalProperties.Add("Configuration", configuration);
            globalProperties.Add("Platform", platform);
            globalProperties.Add("OutputPath", outputPath);
            globalProperties.Add("VisualStudioVersion", visualStudioVersion);

            BuildParameters buildParameters = new BuildParameters(projectCollection);
            // Logger settings change only when at least one logger is given.
            if (loggers != null && loggers.Length > 0)
            {
                buildParameters.Loggers = loggers;
                buildParameters.OnlyLogCriticalEvents = true;
                buildParameters.DetailedSummary = true;
            }
             
            // The resolved version is also passed as the request's tools version, with "Build" as
            // the only target.
            BuildRequestData buildRequest = new BuildRequestData(
                solutionFilePath,
                globalProperties,
                visualStudioVersion,
                new[] { "Build" },
                null);

            BuildResult buildResult = BuildManager.DefaultBuildManager.Build(buildParameters, buildRequest);

            // Any result other than Success returns false.
            return buildResult.OverallResult == BuildResultCode.Success;
        }

        public bool BuildSolution(string path, string outputPath, string visualStudioVersion,
            BuildConfiguration configuration = BuildConfiguration.Debug,
            Common.Logging.ILogger logger = null)
        {
            // Minimal verbosity means CompileLogger passes on only high-importance messages,
            // together with errors, warnings and project start and finish.
            var loggers = logger == null ? null : new ILogger[] { new CompileLogger(logger) { Verbosity = LoggerVerbosity.Minimal } };
            // A null or empty outputPath becomes "bin\Debug" or "bin\Release". An enum value
            // outside Debug and Release throws ArgumentOutOfRangeException before any build
            // starts. The platform is always "Any CPU".
            return BuildSolution(path, visualStudioVersion, GetConfiguration(configuration), "Any CPU", String.IsNullOrEmpty(outputPath) ? GetConfigurationDefaultPath(configuration) : outputPath, loggers);
        }
    }
}
