/*
 * Builds the fields data source for a data query view model, passing the query as the parent. Six
 * services are resolved from the provider, among them the factory for the property selector
 * dialog.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class FieldsDataSourceViewModelFactory : IFieldsDataSourceViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public FieldsDataSourceViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        FieldsDataSourceViewModel IFieldsDataSourceViewModelFactory.Create(DataQueryViewModel parent)
        {
            // Each dependency sits on its own line, in the order the FieldsDataSourceViewModel
            // constructor takes them. An unregistered service fails only at run time, with
            // InvalidOperationException from GetRequiredService, once Create is called.
            return new FieldsDataSourceViewModel(parent,
                _provider.GetRequiredService<IDataSourcePropertySelectorDialogViewModelFactory>(),
                _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICodeCruiserDialogCommands>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>());
        }
    }
