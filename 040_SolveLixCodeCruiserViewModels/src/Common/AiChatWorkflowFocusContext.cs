/*
 * Picks a focus summary from the item selected in the tree and puts it before a chat message.
 * TryBuild checks for a workflow definition first, then an agent definition, and takes the summary
 * of the area that item belongs to. PrefixedUserMessage puts that summary before the user's text,
 * or returns the text unchanged when there is none.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Common;

/// <summary>
/// Optional workflow tree focus merged into user chat messages.
/// </summary>
public static class AiChatWorkflowFocusContext
{
    public static string? TryBuild(ITreeItemViewModel? selected)
    {
        // A blank or whitespace summary counts as none, so the check falls through to the agent
        // case and then to null.
        if (selected is WorkflowDefinitionViewModel wf && wf.Area is WorkflowAreaViewModel wa && !string.IsNullOrWhiteSpace(wa.FocusContextSummary))
            return wa.FocusContextSummary;

        if (selected is AgentDefinitionViewModel ag && ag.Area is AgentAreaViewModel aa && !string.IsNullOrWhiteSpace(aa.FocusContextSummary))
            return aa.FocusContextSummary;

        return null;
    }

    public static string PrefixedUserMessage(string userMessage, ITreeItemViewModel? selected)
    {
        var focus = TryBuild(selected);
        if (string.IsNullOrWhiteSpace(focus))
            return userMessage;

        return $"[FocusContext] {focus}\n\n{userMessage}";
    }
}
