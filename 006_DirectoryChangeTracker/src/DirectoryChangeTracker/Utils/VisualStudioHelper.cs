/*
 * Reads HKEY_CLASSES_ROOT subkeys prefixed VisualStudio.DTE. in any case, strips the prefix and
 * sorts the rest as Version, so 16.0 comes after 9.0. The highest version is the last one, or null
 * when none exist.
 */
namespace DirectoryChangeTracker.Utils
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Microsoft.Win32;

	public static class VisualStudioHelper
	{
		public static string GetHighestInstalledVisualStudioVersion()
		{
			return GetInstalledVersions()
				.LastOrDefault();
		}

		public static IReadOnlyCollection<string> GetInstalledVersions()
		{
			return Registry.ClassesRoot
				.GetSubKeyNames()
				.Where(keyName => keyName.StartsWith("visualstudio.dte.", StringComparison.OrdinalIgnoreCase))
				.Select(name => name.Remove(0, "visualstudio.dte.".Length))
				.OrderBy(s => new Version(s))
				.ToArray();
		}

	}
}
