/*
 * Creates the MySQL selected-objects overview view model through the parameterless IFactory
 * contract. Because Create takes no arguments, every dependency is resolved from the injected
 * provider instead of being passed in.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Database.MySQL.Import;
using SolveLix.Common;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Database.MySQL;

internal sealed class MySQLSelectedObjectsOverviewViewModelFactory : IFactory<MySQLSelectedObjectsOverviewViewModel>
{
    private readonly IServiceProvider _provider;

    public MySQLSelectedObjectsOverviewViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    MySQLSelectedObjectsOverviewViewModel IFactory<MySQLSelectedObjectsOverviewViewModel>.Create()
    {
        // The command factory, windows service and dialog commands are resolved on each call.
        // GetRequiredService throws if any of them is unregistered.
        return new MySQLSelectedObjectsOverviewViewModel(_provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(), _provider.GetRequiredService<ICodeCruiserDialogCommands>());
    }
}
