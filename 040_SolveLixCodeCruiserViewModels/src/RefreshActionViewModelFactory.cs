/*
 * Maps a refresh-action tree item to its view model. The model is the only input, so the stored
 * provider plays no part in either Create overload.
 */
using System;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class RefreshActionViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Actions.RefreshActionViewModel>
    {
        private readonly IServiceProvider _provider;

        public RefreshActionViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Actions.RefreshActionViewModel ITreeViewModelFactory<Data.ViewModels.Actions.RefreshActionViewModel>.Create()
        {
            // Always throws NotSupportedException, so tree code must use the overload that takes a
            // model.
            throw new NotSupportedException();
        }

        Data.ViewModels.Actions.RefreshActionViewModel ITreeViewModelFactory<Data.ViewModels.Actions.RefreshActionViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Throws InvalidCastException when the model passed in is not a RefreshAction. No
            // service lookup happens here.
            return new Data.ViewModels.Actions.RefreshActionViewModel((SolveLix.CodeCruiser.Data.Actions.RefreshAction)model);
        }
    }
}
