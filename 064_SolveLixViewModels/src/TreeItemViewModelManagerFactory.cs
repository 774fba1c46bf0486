/*
 * Builds a TreeItemViewModelManager for a given root tree item by pairing it with the
 * IPropertyChangeTrackerManager taken from the service provider. Because that tracker manager is
 * registered as a singleton, every manager created here shares the same instance.
 */
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.ViewModelManager;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.ViewModels
{
    internal sealed class TreeItemViewModelManagerFactory : ITreeItemViewModelManagerFactory
    {
        public TreeItemViewModelManagerFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        TreeItemViewModelManager ITreeItemViewModelManagerFactory.Create(ITreeItemViewModel root)
        {
            // GetRequiredService throws InvalidOperationException if no tracker manager is
            // registered, rather than passing null to the manager.
            var propertyChangeManager = _provider.GetRequiredService<IPropertyChangeTrackerManager>();
            return new TreeItemViewModelManager(root, propertyChangeManager);
        }

        private readonly IServiceProvider _provider;
    }
}
