/*
 * The three ways a workflow transition condition can be set.
 */
namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

public enum WorkflowConditionMode
{
    /// <summary>
    /// Declared first, so it has the value 0 and is the default.
    /// </summary>
    Always,
    Filter,
    ResultRef,
}
