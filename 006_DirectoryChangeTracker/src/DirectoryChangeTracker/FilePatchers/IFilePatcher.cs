using DirectoryChangeTracker.Logging;

namespace DirectoryChangeTracker.FilePatchers
{
    /// <summary>
    /// Designed to handle some very specific files, like crypted or compressed ones, that outside of normal merge
    /// Intended to extract only patch (not whole file, that would be handled by regular patching mechanism) of changes
    /// and to apply that patch
    /// so to make changes possible to the file that was changed automatically by IDE, build process, etc
    /// </summary>
    public interface IFilePatcher
    {
        /// <summary>
        /// Returns true if patcher supporting file with specific path
        /// </summary>
        /// <param name="file">Path to file or just name of the file</param>
        bool Supported(string file);

        /// <summary>
        /// Tries to extract patch that is distinct changes made inf product file comparing to origin file (that is unmerged version)
        /// Succeeded only if there is patch possible process between to
        /// </summary>
        /// <param name="projectFile">Path to patched file</param>
        /// <param name="originFile">Path to file that are before patching</param>
        /// <param name="patchFile">Path where to store generated patched file</param>
        bool? ExtractPatch(string projectFile, string originFile, string patchFile);

        /// <summary>
        /// Applies patch to product files even outside of code source control if changes in that file was made ignoring source control
        /// </summary>
        /// <param name="logger">Just logger instance to report progress and get some info</param>
        /// <param name="projectFile">Path to project file where patch should be applied</param>
        /// <param name="patchFile">Patch file path that was extracted earlier</param>
        bool ApplyPatch(IFileChangeTrackerLogger logger, string projectFile, string patchFile);
    }
}
