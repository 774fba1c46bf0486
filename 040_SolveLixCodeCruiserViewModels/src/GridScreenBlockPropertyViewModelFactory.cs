/*
 * Wraps a GridScreenBlockProperty tree model in its view model, through explicit implementations
 * of the generic tree factory interface.
 */
using System;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GridScreenBlockPropertyViewModelFactory : ITreeViewModelFactory<GridScreenBlockPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public GridScreenBlockPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Public methods
        
        GridScreenBlockPropertyViewModel ITreeViewModelFactory<GridScreenBlockPropertyViewModel>.Create()
        {
            // There is no model to wrap, so this overload always throws NotSupportedException;
            // callers must use the model overload.
            throw new NotSupportedException();
        }
        
        GridScreenBlockPropertyViewModel ITreeViewModelFactory<GridScreenBlockPropertyViewModel>.Create(ITreeItemModel model)
        {
            // The model is cast directly, so any other type throws InvalidCastException, and the
            // view model receives only the model, with no services from the provider.
            return new GridScreenBlockPropertyViewModel((GridScreenBlockProperty)model);
        }
        #endregion
    }
