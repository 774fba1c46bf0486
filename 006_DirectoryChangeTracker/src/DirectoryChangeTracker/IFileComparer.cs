/*
 * Two-path file comparison; the managers read a true result as matching files.
 */
namespace DirectoryChangeTracker
{
    public interface IFileComparer
    {
        bool Compare(string one, string other);
    }
}
