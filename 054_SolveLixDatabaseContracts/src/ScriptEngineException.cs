/*
 * Sealed exception for script engine errors that takes only a message.
 */
using System;

namespace SolveLix.Database.Contracts
{
    public sealed class ScriptEngineException : Exception
    {
        public ScriptEngineException(string message)
            : base(message)
        {
        }
    }
}
