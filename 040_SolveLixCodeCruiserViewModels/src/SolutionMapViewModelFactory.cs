/*
 * Builds the root solution map view model. The roles here are the reverse of the other tree
 * factories: the parameterless Create builds the map, and the overload that takes a model always
 * throws. The map is created from eleven container services, including the non-generic
 * ITreeViewModelFactory and the add-children and selected-item services.
 */
using System;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SolutionMapViewModelFactory : ITreeViewModelFactory<Data.SolutionMapViewModel>
    {
        private readonly IServiceProvider _provider;

        public SolutionMapViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.SolutionMapViewModel ITreeViewModelFactory<Data.SolutionMapViewModel>.Create()
        {
            // Every call resolves all eleven services again. ITreeContextMenuBuilder is requested
            // as Lazy<T>, so the builder itself is only created when the map first reads Value.
            // That Lazy type must be registered in its own right, or GetRequiredService throws
            // InvalidOperationException.
            return new Data.SolutionMapViewModel(_provider.GetRequiredService<SolveLix.Services.Contracts.Commands.ICommandFactory>(), _provider.GetRequiredService<ITreeViewModelFactory>(), _provider.GetRequiredService<SolveLix.ViewModels.Services.IAddChildrenService>(), _provider.GetRequiredService<SolveLix.ViewModels.Services.ISelectedItemService>(), _provider.GetRequiredService<SolveLix.Database.Contracts.IDatabasePlatformSwitcher>(), _provider.GetRequiredService<Contracts.Database.Management.IDatabaseViewModelSwitcher>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Maintaince.ISolutionCleanupService>(), _provider.GetRequiredService<SolveLix.ViewModels.ITreeItemViewModelManagerFactory>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Configuration.AppOptions>(), _provider.GetRequiredService<ITreeItemViewModelRemoveConfirmationServiceFactory>(), _provider.GetRequiredService<System.Lazy<SolveLix.ViewModels.TreeView.Context.ITreeContextMenuBuilder>>());
        }

        /// <summary>
        /// Always throws NotSupportedException, so the map never wraps an existing tree item model.
        /// </summary>
        Data.SolutionMapViewModel ITreeViewModelFactory<Data.SolutionMapViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            throw new NotSupportedException();
        }
    }
}
