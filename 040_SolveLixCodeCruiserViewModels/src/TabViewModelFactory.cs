/*
 * Produces the view model for a single tab by casting the tree item model to Tab and wrapping it.
 * Each call returns a new instance, and no services are resolved.
 */
using System;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class TabViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<TabViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        /// <summary>
        /// Not supported: a TabViewModel is only made from an existing Tab model, passed through
        /// the other overload.
        /// </summary>
        TabViewModel ITreeViewModelFactory<TabViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        TabViewModel ITreeViewModelFactory<TabViewModel>.Create(ITreeItemModel model)
        {
            // A model of any other type, including a TabLayout, throws InvalidCastException.
            return new TabViewModel((Tab)model);
        }
    }
}
