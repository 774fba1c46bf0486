/*
 * Builds the fields tab for a data object view model. It passes the parent along with five
 * services from the provider: the tree factory, command factory, windows service, exception log
 * and the resource manager dialog factory.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataObjects.Tabs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class FieldsDataObjectTabViewModelFactory : IFieldsDataObjectTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public FieldsDataObjectTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        FieldsDataObjectTabViewModel IFieldsDataObjectTabViewModelFactory.Create(IDataObjectViewModel parent)
        {
            // Services are looked up on every call, so each tab gets whatever the container's
            // registered lifetime yields. An unregistered service throws InvalidOperationException
            // and no tab is created, and the parent is passed on without a null check.
            return new FieldsDataObjectTabViewModel(parent, _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(), _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>(), _provider.GetRequiredService<IResourceManagerDialogViewModelFactory>());
        }
    }
