/*
 * Creates the custom type area view model under a given parent tree view model. On each call it
 * resolves four collaborators from the service provider: the tree view model factory, the command
 * factory, the windows service and the exception log service.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.ViewModels.TreeView;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Types;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class CustomTypeAreaViewModelFactory : ICustomTypeAreaViewModelFactory
{
    private readonly IServiceProvider _provider;

    public CustomTypeAreaViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// The services are resolved in argument order, so the first unregistered one makes
    /// GetRequiredService throw InvalidOperationException and no view model is built; parent is
    /// forwarded as given.
    /// </summary>
    CustomTypeAreaViewModel ICustomTypeAreaViewModelFactory.Create(BaseTreeViewModel parent)
    {
        return new CustomTypeAreaViewModel(parent,
                                           _provider.GetRequiredService<ITreeViewModelFactory>(),
                                           _provider.GetRequiredService<ICommandFactory>(),
                                           _provider.GetRequiredService<IWindowsService>(),
                                           _provider.GetRequiredService<IExceptionLogService>());
    }
}
