/*
 * Finds the installed application version by reading file version resources, first from the
 * current process executable and then from the entry assembly. It takes the first product or file
 * version that parses. When no candidate file yields a version, it falls back to the assembly
 * version of the entry assembly, or of this assembly when there is no entry assembly. The source
 * used is written to the startup trace.
 */
using SolveLix.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace SolveLix.CodeCruiser.Services.Update
{
    internal static class InstalledVersionReader
    {
        public static Version Read()
        {
            foreach (var path in GetCandidateExecutablePaths())
            {
                if (!File.Exists(path))
                {
                    continue;
                }

                var versionInfo = FileVersionInfo.GetVersionInfo(path);
                // ProductVersion is tried before FileVersion for each file, and the first one that
                // parses wins.
                foreach (var value in new[] { versionInfo.ProductVersion, versionInfo.FileVersion })
                {
                    if (TryParseVersion(value, out var version))
                    {
                        StartupTrace.Write($"Installed version {version} read from {path} ({value})");
                        return version;
                    }
                }
            }

            var assembly = Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly();
            var assemblyVersion = assembly.GetName().Version;
            StartupTrace.Write($"Installed version {assemblyVersion} read from assembly {assembly.FullName}");
            return assemblyVersion;
        }

        private static IEnumerable<string> GetCandidateExecutablePaths()
        {
            var paths = new List<string>();

            try
            {
                // Reading the main module can throw; the failure is logged and the entry assembly
                // path is still tried.
                var processPath = Process.GetCurrentProcess().MainModule?.FileName;
                if (!string.IsNullOrWhiteSpace(processPath))
                {
                    paths.Add(processPath);
                }
            }
            catch (Exception ex)
            {
                StartupTrace.Write("Installed version process path lookup failed: " + ex.Message);
            }

            var entryPath = Assembly.GetEntryAssembly()?.Location;
            if (!string.IsNullOrWhiteSpace(entryPath))
            {
                paths.Add(entryPath);
            }

            return paths;
        }

        private static bool TryParseVersion(string value, out Version version)
        {
            version = null;
            if (string.IsNullOrWhiteSpace(value))
            {
                return false;
            }

            var normalized = value.Split(new[] { ' ', '+' }, 2, StringSplitOptions.RemoveEmptyEntries)[0];
            if (!Version.TryParse(normalized, out var parsed))
            {
                return false;
            }

            version = parsed;
            return true;
        }
    }
}
