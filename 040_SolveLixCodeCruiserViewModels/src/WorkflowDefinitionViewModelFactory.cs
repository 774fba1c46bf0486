/*
 * Creates workflow definition view models for a tree view from existing tree item models. Each
 * creation resolves a designer area factory from the service provider.
 */
using System;
using SolveLix.CodeCruiser.Data.Workflows;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.ViewModels.TreeView;
using SolveLix.Data.Contracts;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class WorkflowDefinitionViewModelFactory : ITreeViewModelFactory<WorkflowDefinitionViewModel>
{
    private readonly IServiceProvider _provider;

    public WorkflowDefinitionViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Parameterless creation is not supported, so a view model can only be built from an existing
    /// model.
    /// </summary>
    WorkflowDefinitionViewModel ITreeViewModelFactory<WorkflowDefinitionViewModel>.Create()
    {
        throw new NotSupportedException();
    }

    WorkflowDefinitionViewModel ITreeViewModelFactory<WorkflowDefinitionViewModel>.Create(ITreeItemModel model)
    {
        // The cast throws InvalidCastException unless the model is a WorkflowDefinition.
        // GetRequiredService throws if no designer area factory is registered.
        return new WorkflowDefinitionViewModel((WorkflowDefinition)model, _provider.GetRequiredService<IWorkflowDesignerAreaFactory>());
    }
}
