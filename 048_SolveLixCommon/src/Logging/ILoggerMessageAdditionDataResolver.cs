/*
 * Declares a check for supported data and a way to resolve a LoggerMessage to a string.
 */
namespace SolveLix.Common.Logging
{
    public interface ILoggerMessageAdditionDataResolver
    {
        bool SupportData(object data);
        string Resolve(LoggerMessage message);
    }
}
