/*
 * Holds the shared patcher array: a project-file patcher with its safeguard, plus a packages
 * patcher.
 */
using DirectoryChangeTracker.FilePatchers;

namespace DirectoryChangeTracker
{
	public static class DefaultFilePatchers
	{
		public static readonly IFilePatcher[] Patchers = new IFilePatcher[]
		{
			new CsProjectFilePatcher(new CsProjectFilePatchSafeguard()),
			new PackagesFilePatcher(),
		};
	}
}
