namespace SolveLix.CodeCruiser.Data.Workflows
{
    /// <summary>
    /// File naming of the companion files of workflow artifacts.
    /// </summary>
    public static class WorkflowSchema
    {
        /// <summary>
        /// Policy Markdown file of an agent, e.g. "ServiceBot.agent.md".
        /// </summary>
        public static string AgentMdFileName(string agentName) => agentName + ".agent.md";
    }
}
