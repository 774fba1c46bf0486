namespace SolveLix.CodeCruiser.AiChat;

/// <summary>
/// Recognizes the assistant's product plan (screen groups with entities) in a chat message.
/// </summary>
internal static class AiChatNewProjectWorkflowHelper
{
    public static bool LooksLikeProductPlan(string? text) =>
        !string.IsNullOrWhiteSpace(text) && AiChatConfirmedPlanBatchBuilder.ParseStructure(text).Count > 0;
}
