/*
 * Produces the view model for the first panel of a split container by casting the tree item model
 * to SplitPanel1 and wrapping it. Each call returns a new instance, and no services are resolved.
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
    internal sealed class SplitPanel1ViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<SplitPanel1ViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        /// <summary>
        /// Not supported: this view model needs an existing SplitPanel1 model, so callers must pass
        /// one through the other overload.
        /// </summary>
        SplitPanel1ViewModel ITreeViewModelFactory<SplitPanel1ViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        SplitPanel1ViewModel ITreeViewModelFactory<SplitPanel1ViewModel>.Create(ITreeItemModel model)
        {
            // A model of any other type, including SplitPanel2, throws InvalidCastException.
            return new SplitPanel1ViewModel((SplitPanel1)model);
        }
    }
}
