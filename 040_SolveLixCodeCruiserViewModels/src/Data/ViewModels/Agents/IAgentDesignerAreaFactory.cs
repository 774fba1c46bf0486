using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.ViewModels.TreeView;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;

/// <summary>
/// Interface describing the factory returning the designer region of the Agents
/// management area.
/// </summary>
[ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IAgentDesignerAreaFactory
{
    /// <summary>
    /// Creates the designer region that belongs to the specified parent area.
    /// </summary>
    /// <param name="parent">Parent Agents management area.</param>
    /// <returns>Initialized agents area.</returns>
    AgentAreaViewModel CreateAgentArea(BaseTreeViewModel parent);
}
