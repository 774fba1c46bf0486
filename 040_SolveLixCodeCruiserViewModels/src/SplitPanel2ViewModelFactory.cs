/*
 * Produces the view model for the second panel of a split container by casting the tree item model
 * to SplitPanel2 and wrapping it. Each call returns a new instance, and no services are resolved.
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
    internal sealed class SplitPanel2ViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<SplitPanel2ViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        /// <summary>
        /// Not supported: this view model needs an existing SplitPanel2 model, so callers must pass
        /// one through the other overload.
        /// </summary>
        SplitPanel2ViewModel ITreeViewModelFactory<SplitPanel2ViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        SplitPanel2ViewModel ITreeViewModelFactory<SplitPanel2ViewModel>.Create(ITreeItemModel model)
        {
            // A model of any other type, including SplitPanel1, throws InvalidCastException.
            return new SplitPanel2ViewModel((SplitPanel2)model);
        }
    }
}
