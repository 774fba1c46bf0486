/*
 * Scoped factory that creates the workflow designer area under a given BaseTreeViewModel parent.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IWorkflowDesignerAreaFactory
    {
        WorkflowAreaViewModel CreateWorkflowArea(BaseTreeViewModel parent);
    }
}
