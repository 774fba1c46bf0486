/*
 * Registers the view-model services with a Microsoft dependency-injection collection. Folder
 * factories and the tree item manager factory are scoped, so each scope gets its own instance. The
 * property change tracker manager, selected item service and tree view model factory are
 * singletons shared by all scopes. The context menu builder is transient and is also exposed
 * through a Lazy wrapper.
 */
using SolveLix.ViewModels.Services;
using System;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Context;
using SolveLix.ViewModels.TreeView.Folders;
using SolveLix.ViewModels.TreeView.ViewModelManager;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.ViewModels
{
    public static class ViewModelsDependencyExtensions
    {
        /// <summary>
        /// Uses Add, not TryAdd, so calling this twice adds duplicate descriptors; single-service
        /// resolution then returns the last one registered.
        /// </summary>
        public static void AddViewModelsDependencies(this IServiceCollection services)
        {
            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<AggregateTypeFolderViewModel>),
                typeof(AggregateTypeFolderViewModelFactory), ServiceLifetime.Scoped));

            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<FolderViewModel>),
                typeof(FolderViewModelFactory), ServiceLifetime.Scoped));

            services.Add(new ServiceDescriptor(typeof(IPropertyChangeTrackerManager),
                typeof(PropertyChangeTrackerManager), ServiceLifetime.Singleton));

            services.Add(new ServiceDescriptor(typeof(ISelectedItemService), typeof(SelectedItemService), ServiceLifetime.Singleton));

            services.Add(new ServiceDescriptor(typeof(ITreeItemViewModelManagerFactory), typeof(TreeItemViewModelManagerFactory), ServiceLifetime.Scoped));

            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory), typeof(TreeViewModelFactory), ServiceLifetime.Singleton));

            services.Add(new ServiceDescriptor(typeof(ITreeViewModelFactory<TypeFolderViewModel>),
                typeof(TypeFolderViewModelFactory), ServiceLifetime.Scoped));

            // The context menu joins the ITreeContextCommandProvider registrations; the tree asks
            // for it lazily.
            services.Add(new ServiceDescriptor(typeof(ITreeContextMenuBuilder), typeof(TreeContextMenuBuilder), ServiceLifetime.Transient));
            // The factory receives the resolving provider p and defers the lookup until Value is
            // first read; each resolved Lazy yields its own transient builder.
            services.Add(new ServiceDescriptor(typeof(Lazy<ITreeContextMenuBuilder>),
                p => new Lazy<ITreeContextMenuBuilder>(() => p.GetRequiredService<ITreeContextMenuBuilder>()), ServiceLifetime.Transient));
        }
    }
}
