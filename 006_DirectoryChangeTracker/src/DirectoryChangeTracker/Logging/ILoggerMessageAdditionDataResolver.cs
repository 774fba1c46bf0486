/*
 * Resolver contract: reports whether it handles given data and returns a string for a
 * LoggerMessage.
 */
namespace DirectoryChangeTracker.Logging
{
    public interface ILoggerMessageAdditionDataResolver
    {
        bool SupportData(object data);
        string Resolve(LoggerMessage message);
    }
}
