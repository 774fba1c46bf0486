/*
 * Creates the database platform settings page view model, giving it a database view model switcher
 * resolved from the service provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Wizards.Import.Pages;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DatabasePlatformSettingsPageViewModelFactory : IDatabasePlatformSettingsPageViewModelFactory
{
    private readonly IServiceProvider _provider;

    public DatabasePlatformSettingsPageViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// A new page is built on every call; an unregistered IDatabaseViewModelSwitcher makes
    /// GetRequiredService throw InvalidOperationException.
    /// </summary>
    DatabasePlatformSettingsPageViewModel IDatabasePlatformSettingsPageViewModelFactory.Create()
    {
        return new DatabasePlatformSettingsPageViewModel(_provider.GetRequiredService<IDatabaseViewModelSwitcher>());
    }
}
