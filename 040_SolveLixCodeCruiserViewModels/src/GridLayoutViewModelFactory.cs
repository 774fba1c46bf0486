/*
 * Wraps a GridLayout tree model in its view model; only the model overload of the generic tree
 * factory creates anything.
 */
using System;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GridLayoutViewModelFactory : ITreeViewModelFactory<GridLayoutViewModel>
    {
        private readonly IServiceProvider _provider;

        public GridLayoutViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        #region Actions

        GridLayoutViewModel ITreeViewModelFactory<GridLayoutViewModel>.Create()
        {
            // This overload always throws NotSupportedException, because a layout view model is
            // built only from a model.
            throw new NotSupportedException();
        }

        GridLayoutViewModel ITreeViewModelFactory<GridLayoutViewModel>.Create(ITreeItemModel model)
        {
            // Any model that is not a GridLayout throws InvalidCastException, and no service is
            // resolved.
            return new GridLayoutViewModel((GridLayout)model);
        }
        #endregion
    }
