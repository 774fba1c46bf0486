using SolveLix.CodeCruiser.Data.Agents;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Agents;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;

[AddNew(typeof(Resources), "AgentDefinition", NameSuffix = "NewAgent", IconFileName = "agent")]
public sealed class AgentDefinitionViewModel : BaseTreeAreaViewModel<AgentDefinition, AgentDefinitionProperties>
	{
	/// <summary>
	/// The agent is edited in its designer area, built through the factory; it has no tree children.
	/// </summary>
	public AgentDefinitionViewModel(AgentDefinition model, IAgentDesignerAreaFactory areaFactory)
		: base(model,
			viewModel => areaFactory.CreateAgentArea(viewModel),
			_ => false)
		{
		}

	public override string DefaultIconName => "agent";

	public override bool CanCopy => true;

	/// <summary>
	/// Copies clone the model (a new Guid, own action lists).
	/// </summary>
	public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();

	public override string TypeName => Resources.AgentDefinitionName;

	public override string TypePluralName => Resources.AgentDefinitionPluralName;
	}
