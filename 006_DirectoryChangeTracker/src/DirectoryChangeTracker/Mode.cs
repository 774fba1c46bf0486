/*
 * Operating modes: none, extracting changes, or applying changes.
 */
namespace DirectoryChangeTracker
{
    public enum Mode
    {
        None,
        ExtractChanges,
        ApplyChanges,
    }
}
