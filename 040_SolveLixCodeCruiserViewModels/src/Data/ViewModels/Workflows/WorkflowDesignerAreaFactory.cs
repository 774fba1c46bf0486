/*
 * Builds workflow designer areas by passing each parent tree item unchanged to the injected
 * workflow area factory.
 */
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows
{
    /// <summary>
    /// Hands each request to the workflow area factory.
    /// </summary>
    internal sealed class WorkflowDesignerAreaFactory : IWorkflowDesignerAreaFactory
    {
        private readonly IWorkflowAreaViewModelFactory _workflowAreaViewModelFactory;

        public WorkflowDesignerAreaFactory(IWorkflowAreaViewModelFactory workflowAreaViewModelFactory)
        {
            _workflowAreaViewModelFactory = workflowAreaViewModelFactory;
        }

        /// <summary>
        /// No type check happens here; WorkflowAreaViewModel itself sets Parent to null when the
        /// item is not a workflow.
        /// </summary>
        public WorkflowAreaViewModel CreateWorkflowArea(BaseTreeViewModel parent) => _workflowAreaViewModelFactory.Create(parent);
    }
}
