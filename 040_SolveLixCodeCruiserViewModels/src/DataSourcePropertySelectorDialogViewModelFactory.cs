/*
 * Builds the dialog view model for choosing properties of a data query. It combines the query and
 * a flag from the caller with a tree item view model resolver, dialog commands and a command
 * factory taken from the service provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries.Dialogs;
using SolveLix.ViewModels.Services;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DataSourcePropertySelectorDialogViewModelFactory : IDataSourcePropertySelectorDialogViewModelFactory
{
    private readonly IServiceProvider _provider;

    public DataSourcePropertySelectorDialogViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// The three services are resolved one after another on every call, in the order they are
    /// passed, and an unregistered one makes GetRequiredService throw InvalidOperationException;
    /// selectedMode is forwarded unchanged as the last constructor argument.
    /// </summary>
    DataSourcePropertySelectorDialogViewModel IDataSourcePropertySelectorDialogViewModelFactory.Create(DataQuery dataSource, bool selectedMode)
    {
        return new DataSourcePropertySelectorDialogViewModel(dataSource,
                                                             _provider.GetRequiredService<ITreeItemViewModelResolver>(),
                                                             _provider.GetRequiredService<IDialogCommands>(),
                                                             _provider.GetRequiredService<ICommandFactory>(),
                                                             selectedMode);
    }
}
