/*
 * Creates a WorkflowAreaViewModel attached to the given parent tree view model.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IWorkflowAreaViewModelFactory
    {
        WorkflowAreaViewModel Create(BaseTreeViewModel parent);
    }
}
