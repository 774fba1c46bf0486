/*
 * Creates the PostgreSQL selected-objects overview view model, which takes no model input. On
 * every call it pulls the command factory, windows service and dialog commands from the injected
 * provider.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import;
using SolveLix.Common;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

internal sealed class PostgreSQLSelectedObjectsOverviewViewModelFactory : IFactory<PostgreSQLSelectedObjectsOverviewViewModel>
{
    private readonly IServiceProvider _provider;

    public PostgreSQLSelectedObjectsOverviewViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Reachable only through IFactory&lt;PostgreSQLSelectedObjectsOverviewViewModel&gt;.
    /// GetRequiredService throws InvalidOperationException for any of the three services that is
    /// not registered.
    /// </summary>
    PostgreSQLSelectedObjectsOverviewViewModel IFactory<PostgreSQLSelectedObjectsOverviewViewModel>.Create()
    {
        return new PostgreSQLSelectedObjectsOverviewViewModel(_provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());
    }
}
