/*
 * Logger that discards every message and error. Its private constructor means the shared Instance
 * is the only one there is.
 */
namespace SolveLix.Database.Contracts
{
    public sealed class EmptyScriptEngineLogger : IScriptEngineLogger
    {
        private EmptyScriptEngineLogger()
        {
        }

        public static readonly IScriptEngineLogger Instance = new EmptyScriptEngineLogger();

        public void WriteMessage(string message)
        {
        }

        public void WriteError(int lineNumber, string message)
        {
        }
    }
}
