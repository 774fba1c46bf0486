/*
 * Holds the outcome of validating an expression. Success is the default value, and any non-empty
 * message list means failure.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    public struct ExpressionValidationResult
    {
        public static readonly ExpressionValidationResult Success = default;

        public ExpressionValidationResult(params string[] messages)
        {
            Messages = messages;
        }

        public string[] Messages { get; private set; }

        /// <summary>
        /// Both the default struct (null messages) and a constructor call with no arguments (empty
        /// array) count as success.
        /// </summary>
        public bool IsSuccess => Messages == null || Messages.Length == 0;
    }
}
