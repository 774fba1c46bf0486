/*
 * Severity levels; Information, Warning and Error use the distinct bit values 1, 2 and 4.
 */
namespace DirectoryChangeTracker.Logging
{
    public enum LogSeverity
    {
        None = 0,
        Information = 1,
        Warning = 2,
        Error = 4
    }
}
