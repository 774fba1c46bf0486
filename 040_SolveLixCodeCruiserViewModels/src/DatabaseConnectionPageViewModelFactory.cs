/*
 * Creates the database connection page view model, giving it a database view model switcher
 * resolved from the service provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DatabaseConnectionPageViewModelFactory : IDatabaseConnectionPageViewModelFactory
{
    private readonly IServiceProvider _provider;

    public DatabaseConnectionPageViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// A new page is built on each call; GetRequiredService throws InvalidOperationException if no
    /// IDatabaseViewModelSwitcher is registered.
    /// </summary>
    DatabaseConnectionPageViewModel IDatabaseConnectionPageViewModelFactory.Create()
    {
        return new DatabaseConnectionPageViewModel(_provider.GetRequiredService<IDatabaseViewModelSwitcher>());
    }
}
