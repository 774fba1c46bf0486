using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// A tool call requested by the model; the arguments stay as the JSON text it sent.
    /// </summary>
    public sealed class AiChatToolCall
    {
        public string Id { get; set; }

        public string ToolName { get; set; }

        public string ArgumentsJson { get; set; }
    }

    /// <summary>
    /// Outcome of one chat turn: the tool calls that ran in it.
    /// </summary>
    public sealed class AiChatTurnResult
    {
        public IReadOnlyList<AiChatToolTrace> ToolTraces { get; set; } = new List<AiChatToolTrace>();
    }

    /// <summary>
    /// One tool call of a turn and whether it succeeded.
    /// </summary>
    public sealed class AiChatToolTrace
    {
        public string ToolName { get; set; }

        public bool Success { get; set; }
    }
}
