namespace SolveLix.CodeCruiser.Data.Agents
{
    public enum AgentDefinitionStatus
    {
        Draft = 0,
        Active
    }

    /// <summary>
    /// How far an agent may act without a human: A0 only suggests, A3 acts alone.
    /// </summary>
    public enum AgentAutonomyLevel
    {
        A0 = 0,
        A1,
        A2,
        A3
    }
}
