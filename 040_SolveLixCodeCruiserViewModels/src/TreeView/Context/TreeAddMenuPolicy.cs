using System;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Agents;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Connections;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;

namespace SolveLix.CodeCruiser.ViewModels.TreeView.Context;

/// <summary>
/// Central rule for the add-child types that never appear in the Add menu.
/// </summary>
internal static class TreeAddMenuPolicy
{
    /// <summary>
    /// Matching is by exact type, so subclasses of these view models are still shown in the Add
    /// menu.
    /// </summary>
    public static bool IsHiddenFromAddMenu(Type viewModelType) =>
        viewModelType == typeof(AzureConnectionViewModel) ||
        viewModelType == typeof(ControlViewModel) ||
        viewModelType == typeof(AgentDefinitionViewModel) ||
        viewModelType == typeof(WorkflowDefinitionViewModel);
}
