namespace SolveLix.CodeCruiser.Data.Workflows
{
    /// <summary>
    /// Kind of a workflow step; Agent is the legacy form of a HumanTask assigned to an agent.
    /// </summary>
    public enum WorkflowStepType
    {
        Start = 0,
        HumanTask,
        Agent,
        End
    }

    /// <summary>
    /// Who carries out a HumanTask step.
    /// </summary>
    public enum WorkflowAssigneeKind
    {
        User = 0,
        Agent
    }

    public enum WorkflowDefinitionStatus
    {
        Draft = 0,
        Active
    }

    /// <summary>
    /// What starts a workflow instance.
    /// </summary>
    public enum WorkflowTriggerType
    {
        Manual = 0,
        OnCreate,
        OnUpdate
    }
}
