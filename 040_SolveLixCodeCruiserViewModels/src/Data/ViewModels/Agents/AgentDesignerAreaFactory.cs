/*
 * Builds agent designer areas by forwarding each parent tree item to the injected agent area
 * factory, with no checks or state of its own.
 */
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;

/// <summary>
/// Hands each request to the agent area factory.
/// </summary>
internal sealed class AgentDesignerAreaFactory : IAgentDesignerAreaFactory
{
    private readonly IAgentAreaViewModelFactory _agentAreaViewModelFactory;

    public AgentDesignerAreaFactory(IAgentAreaViewModelFactory agentAreaViewModelFactory)
    {
        _agentAreaViewModelFactory = agentAreaViewModelFactory;
    }

    public AgentAreaViewModel CreateAgentArea(BaseTreeViewModel parent) => _agentAreaViewModelFactory.Create(parent);
}
