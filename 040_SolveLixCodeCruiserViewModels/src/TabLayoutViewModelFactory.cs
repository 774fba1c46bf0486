/*
 * Produces tab-layout view models for the tree by casting the incoming tree item model to
 * TabLayout and wrapping it. Each call returns a new instance, and no services are resolved.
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
    internal sealed class TabLayoutViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<TabLayoutViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        /// <summary>
        /// Not supported: a TabLayoutViewModel needs an existing model, so callers must use the
        /// other overload.
        /// </summary>
        TabLayoutViewModel ITreeViewModelFactory<TabLayoutViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        TabLayoutViewModel ITreeViewModelFactory<TabLayoutViewModel>.Create(ITreeItemModel model)
        {
            // A model of any other type, including a single Tab, throws InvalidCastException.
            return new TabLayoutViewModel((TabLayout)model);
        }
    }
}
