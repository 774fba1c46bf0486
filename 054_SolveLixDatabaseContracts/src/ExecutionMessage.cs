/*
 * Mutable record of a message, its raw text and a line number.
 */
namespace SolveLix.Database.Contracts
{
    public sealed class ExecutionMessage
    {
        public string Message { get; set; }
        public string RawMessage { get; set; }
        public int LineNumber { get; set; }
    }
}
