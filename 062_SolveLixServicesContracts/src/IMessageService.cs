namespace SolveLix.Services.Contracts
{
    /// <summary>
    /// Writes messages of the application's log levels; args are format arguments of message.
    /// </summary>
    public interface IMessageService
    {
        void Debug(string message, params object[] args);

        void Info(string message, params object[] args);

        void Warn(string message, params object[] args);

        void Error(string message, params object[] args);

        void Fatal(string message, params object[] args);
    }
}
