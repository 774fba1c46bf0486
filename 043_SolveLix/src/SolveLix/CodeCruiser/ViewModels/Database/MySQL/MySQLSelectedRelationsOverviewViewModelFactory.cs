/*
 * Creates the MySQL selected-relations overview view model through the parameterless IFactory
 * contract. It resolves all of its dependencies from the injected provider, mirroring the
 * selected-objects factory.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import;
using SolveLix.Common;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLSelectedRelationsOverviewViewModelFactory : IFactory<MySQLSelectedRelationsOverviewViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLSelectedRelationsOverviewViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    MySQLSelectedRelationsOverviewViewModel IFactory<MySQLSelectedRelationsOverviewViewModel>.Create()
    {
        // The three services are resolved anew on each call. GetRequiredService throws if any of
        // them is unregistered.
        return new MySQLSelectedRelationsOverviewViewModel(_provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());
    }
}
