using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;

/// <summary>
/// Designer area of a digital worker: its policy markdown, the chat focus line and the help dialog.
/// </summary>
public sealed class AgentAreaViewModel : DocumentAreaViewModel
	{
	public AgentAreaViewModel(BaseTreeViewModel parent, ICommandFactory commandFactory, IWindowsService windowsService, IDialogCommands dialogCommands)
		{
		// Parent is null when the given tree item is not an agent; the area then shows nothing.
		Parent = parent as AgentDefinitionViewModel;
		ShowHelpCommand = commandFactory.CreateCommand("ShowHelp",
			() => windowsService.ShowDialog(new WorkflowAgentHelpDialogViewModel(dialogCommands, Resources.AgentDefinitionPluralName)));
		Init(parent);
		}

	public AgentDefinitionViewModel Parent { get; }

	public ICustomCommand ShowHelpCommand { get; }

	/// <summary>
	/// The agent's policy (the text of its .md file).
	/// </summary>
	public string PolicyMarkdown
		{
		get => Parent?.Model.PolicyMarkdown;
		set
			{
			if (Parent == null) return;
			Parent.Model.PolicyMarkdown = value;
			OnPropertyChanged();
			}
		}

	/// <summary>
	/// Focus line for the AI chat, e.g. "agent=LegalTriageAgent; role=DigitalWorker; autonomy=A1".
	/// </summary>
	public string FocusContextSummary => Parent == null
		? null
		: $"agent={Parent.Model.Name}; role={Parent.Model.RoleCode}; autonomy={Parent.Model.AutonomyLevel}";

	/// <summary>
	/// The model was reloaded or changed outside the designer (AI chat, module refresh): every bound
	/// value is read again.
	/// </summary>
	public void NotifyModelRefreshed() => OnPropertyChanged(string.Empty);
	}
