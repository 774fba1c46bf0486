/*
 * Receives plain messages, and errors tied to a script line number.
 */
namespace SolveLix.Database.Contracts
{
    public interface IScriptEngineLogger
    {
        void WriteMessage(string message);
        void WriteError(int lineNumber, string message);
    }
}
