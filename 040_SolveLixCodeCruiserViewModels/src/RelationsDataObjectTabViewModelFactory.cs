/*
 * Creates the relations tab for a data object view model. The caller supplies the parent view
 * model, and six services are resolved from the container on each call and passed to the tab.
 * Among them is the non-generic ITreeViewModelFactory.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class RelationsDataObjectTabViewModelFactory : IRelationsDataObjectTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public RelationsDataObjectTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Reachable only through IRelationsDataObjectTabViewModelFactory. The parent is passed
        /// through unchecked. If any of the six services is not registered, GetRequiredService
        /// throws InvalidOperationException and no tab is created.
        /// </summary>
        Data.ViewModels.DataObjects.Tabs.RelationsDataObjectTabViewModel IRelationsDataObjectTabViewModelFactory.Create(Data.ViewModels.DataObjects.IDataObjectViewModel parent)
        {
            return new Data.ViewModels.DataObjects.Tabs.RelationsDataObjectTabViewModel(parent, _provider.GetRequiredService<ITreeViewModelFactory>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Commands.ICommandFactory>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Windows.IWindowsService>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Configuration.AppOptions>(), _provider.GetRequiredService<SolveLix.Services.Contracts.ExceptionJournal.IExceptionLogService>(), _provider.GetRequiredService<SolveLix.Services.Contracts.Windows.IDialogCommands>());
        }
    }
}
