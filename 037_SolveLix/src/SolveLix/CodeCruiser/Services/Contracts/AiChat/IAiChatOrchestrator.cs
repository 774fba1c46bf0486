using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.AiChat
{
    /// <summary>
    /// Runs one assistant turn: sends the conversation to the AI provider and runs the tools it calls.
    /// </summary>
    public interface IAiChatOrchestrator
    {
        /// <summary>
        /// The assistant's text goes into progress as it arrives; the result lists the tool calls made.
        /// </summary>
        Task<AiChatTurnResult> RunTurnAsync(IReadOnlyList<AiChatMessage> history, IProgress<string> progress, CancellationToken cancellationToken);
    }
}
