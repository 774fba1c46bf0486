namespace DirectoryChangeTracker
{
    /// <summary>
    /// Handles decisions on how to perform merging of separate files with a patch in mind that data never lost
    /// </summary>
    public interface IPatchSafeguard<T>
    {
        /// <summary>
        /// Returns instance of data that is guaranteed to not have difference with other (one on the fly will be merged of case if there is no safe solution)
        /// </summary>
        /// <param name="original">Unpatched original data</param>
        /// <param name="patched">Patched very same data, files, paths, etc</param>
        /// <returns>Version that is safe to apply on every operation, being patched or normally merged</returns>
        T MakeSafe(T original, T patched);
    }
}
