/*
 * Tree view model for a workflow definition, whose document area is created by the workflow
 * designer factory. The model is prepared in place before the base constructor receives it: an
 * empty workflow is given start and end steps, and the graph is always normalized. The children
 * filter hides every child, and copying returns a clone of the model.
 */
using System;
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Workflows;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

[AddNew(typeof(Resources), "WorkflowDefinition", NameSuffix = "NewWorkflow", IconFileName = "workflow")]
public sealed class WorkflowDefinitionViewModel : BaseTreeAreaViewModel<WorkflowDefinition, WorkflowDefinitionProperties>
	{
	public WorkflowDefinitionViewModel(WorkflowDefinition model, IWorkflowDesignerAreaFactory areaFactory)
		: base(EnsureSkeleton(model),
			viewModel => areaFactory.CreateWorkflowArea(viewModel),
			_ => false)
		{
		}

	private static WorkflowDefinition EnsureSkeleton(WorkflowDefinition model)
		{
		// Only a workflow with no steps at all gets the Start and End steps. A workflow with even
		// one step is left as it is before normalization.
		if (model.Steps.Count == 0)
			{
			model.Steps.Add(new WorkflowStep
				{
				Id = "start",
				Type = WorkflowStepType.Start,
				Title = "Start"
				});
			model.Steps.Add(new WorkflowStep
				{
				Id = "end",
				Type = WorkflowStepType.End,
				Title = "End"
				});
			}
		// Normalization runs on every construction, not only for new workflows. The same model
		// instance is returned, so the steps added above also change the caller's object.
		WorkflowGraphNormalizer.Normalize(model);
		return model;
		}

	public override string DefaultIconName => "workflow";

	public override bool CanCopy => true;

	public override ITreeItemModel CopyModel(ITreeItemViewModel parent) => Model.Clone();

	public override string TypeName => Resources.WorkflowDefinitionName;

	public override string TypePluralName => Resources.WorkflowDefinitionPluralName;
	}
