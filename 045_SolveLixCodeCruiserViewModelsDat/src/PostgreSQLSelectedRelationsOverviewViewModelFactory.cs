/*
 * Creates the PostgreSQL selected-relations overview view model without a model argument. It
 * resolves the command factory, windows service and dialog commands from the injected provider on
 * each call.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL.Import;
using SolveLix.Common;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.PostgreSQL;

internal sealed class PostgreSQLSelectedRelationsOverviewViewModelFactory : IFactory<PostgreSQLSelectedRelationsOverviewViewModel>
{
    private readonly IServiceProvider _provider;

    public PostgreSQLSelectedRelationsOverviewViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Callable only through the IFactory interface. Because dependencies are resolved per call,
    /// each new view model gets whatever instances the provider returns at that moment.
    /// </summary>
    PostgreSQLSelectedRelationsOverviewViewModel IFactory<PostgreSQLSelectedRelationsOverviewViewModel>.Create()
    {
        return new PostgreSQLSelectedRelationsOverviewViewModel(_provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());
    }
}
