using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

/// <summary>
/// Designer area of a workflow: the chat focus line and the help dialog.
/// </summary>
public sealed class WorkflowAreaViewModel : DocumentAreaViewModel
	{
	public WorkflowAreaViewModel(
		BaseTreeViewModel parent,
		ITreeViewModelFactory treeViewModelFactory,
		ICommandFactory commandFactory,
		IWindowsService windowsService,
		IDialogCommands dialogCommands,
		IExceptionLogService exceptionService)
		{
		// Parent is null when the given tree item is not a workflow; the area then shows nothing.
		Parent = parent as WorkflowDefinitionViewModel;
		ShowHelpCommand = commandFactory.CreateCommand("ShowHelp",
			() => windowsService.ShowDialog(new WorkflowAgentHelpDialogViewModel(dialogCommands, Resources.WorkflowDefinitionPluralName)));
		Init(parent);
		}

	public WorkflowDefinitionViewModel Parent { get; }

	public ICustomCommand ShowHelpCommand { get; }

	/// <summary>
	/// Focus line for the AI chat, e.g. "workflow=LeadIntake; entity=Lead".
	/// </summary>
	public string FocusContextSummary => Parent == null
		? null
		: $"workflow={Parent.Model.Name}; entity={Parent.Model.EntityName}";
	}
