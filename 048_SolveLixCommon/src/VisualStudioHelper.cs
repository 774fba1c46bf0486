using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace SolveLix.Common
{
	/// <summary>
	/// Provides access to the installed versions of Visual Studio on the local machine.
	/// </summary>
	public static class VisualStudioHelper
	{
		/// <summary>
		/// Gets the most recent version of Visual Studio that is installed on the local machine.
		/// </summary>
		/// <returns>Returns the version of the highest version of Visual Studio that is installed, or null if no instance of Visual Studio could be found.</returns>
		public static string GetHighestInstalledVisualStudioVersion() => VisualStudioHelper.GetInstalledVersions().LastOrDefault();

		/// <summary>
		/// Gets a list of all versions of Visual Studio that are installed on the local machine in increasing order.
		/// </summary>
		/// <returns>An array containing the versions of Visual Studio that are installed.</returns>
		public static IReadOnlyCollection<string> GetInstalledVersions()
		{
			// Key names are matched ignoring case, so "VisualStudio.DTE.16.0" yields "16.0".
			const string searchPrefix = "visualstudio.dte.";
			return Registry.ClassesRoot
				.GetSubKeyNames()
				.Where(keyName => keyName.StartsWith(searchPrefix, StringComparison.OrdinalIgnoreCase))
				.Select(name => name.Remove(0, searchPrefix.Length))
				.OrderBy(s => new Version(s))
				.ToArray();
		}
	}
}
