/*
 * Creates the workflow area view model under a given parent tree view model. The five services it
 * needs are taken from the provider on every call, so each call returns a new instance whose
 * services follow their registered lifetimes.
 */
using System;

using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Workflows;
using SolveLix.CodeCruiser.ViewModels.Services;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WorkflowAreaViewModelFactory(IServiceProvider provider) : IWorkflowAreaViewModelFactory
    {
        private readonly IServiceProvider _provider = provider;

        WorkflowAreaViewModel IWorkflowAreaViewModelFactory.Create(BaseTreeViewModel parent)
        {
            // The parent is passed on as given, and the services must stay in the constructor's
            // order. If any of the five services is not registered, GetRequiredService throws
            // InvalidOperationException.
            return new WorkflowAreaViewModel(
                parent,
                _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IDialogCommands>(),
                _provider.GetRequiredService<IExceptionLogService>());
        }
    }
}
