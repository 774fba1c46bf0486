/*
 * Creates an AgentAreaViewModel attached to the given parent tree view model.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IAgentAreaViewModelFactory
    {
        AgentAreaViewModel Create(BaseTreeViewModel parent);
    }
}
