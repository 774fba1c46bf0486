/*
 * Wraps a PathDataQueryProperty tree item in a new PathDataQueryPropertyViewModel, which needs
 * nothing besides the model.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.DataQueries;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PathDataQueryPropertyViewModelFactory : ITreeViewModelFactory<PathDataQueryPropertyViewModel>
    {
        private readonly IServiceProvider _provider;

        public PathDataQueryPropertyViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// Always throws NotSupportedException; this view model can only be made from an existing
        /// model.
        /// </summary>
        PathDataQueryPropertyViewModel ITreeViewModelFactory<PathDataQueryPropertyViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Any model other than a PathDataQueryProperty makes the cast throw InvalidCastException.
        /// </summary>
        PathDataQueryPropertyViewModel ITreeViewModelFactory<PathDataQueryPropertyViewModel>.Create(ITreeItemModel model)
        {
            return new PathDataQueryPropertyViewModel((global::SolveLix.CodeCruiser.Data.DataQueries.PathDataQueryProperty)model);
        }
    }
}
