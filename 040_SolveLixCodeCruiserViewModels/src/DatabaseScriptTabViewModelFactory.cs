/*
 * Creates the database script tab for a data object view model. It passes the parent together with
 * three switchers from the service provider: a script switcher, a view model switcher and a
 * database switcher over ITreeModelToDatabaseItemConverter.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.Database.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DatabaseScriptTabViewModelFactory : IDatabaseScriptTabViewModelFactory
{
    private readonly IServiceProvider _provider;

    public DatabaseScriptTabViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Each switcher is resolved again on every call, so tabs share a switcher only if it is
    /// registered with a shared lifetime; a missing registration throws InvalidOperationException.
    /// </summary>
    DatabaseScriptTabViewModel IDatabaseScriptTabViewModelFactory.Create(DataObjectViewModel parent)
    {
        return new DatabaseScriptTabViewModel(parent,
                                              _provider.GetRequiredService<IDatabaseScriptSwitcher>(),
                                              _provider.GetRequiredService<IDatabaseViewModelSwitcher>(),
                                              _provider.GetRequiredService<IDatabaseSwitcher<ITreeModelToDatabaseItemConverter>>());
    }
}
