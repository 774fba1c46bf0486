/*
 * Produces split-container view models for the tree by casting the incoming tree item model to
 * SplitContainer and wrapping it. Each call returns a new view model, and no services are
 * resolved.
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
    internal sealed class SplitContainerViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<SplitContainerViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        /// <summary>
        /// A SplitContainerViewModel can only be built around an existing model, so callers must
        /// use the overload that takes one.
        /// </summary>
        SplitContainerViewModel ITreeViewModelFactory<SplitContainerViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        SplitContainerViewModel ITreeViewModelFactory<SplitContainerViewModel>.Create(ITreeItemModel model)
        {
            // Any model that is not a SplitContainer throws InvalidCastException here.
            return new SplitContainerViewModel((SplitContainer)model);
        }
    }
}
