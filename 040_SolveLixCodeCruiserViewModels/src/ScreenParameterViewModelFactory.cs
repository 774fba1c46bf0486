/*
 * Maps a screen parameter tree item to its view model. The model is the only input, so the
 * provider is not used when building it.
 */
using System;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ScreenParameterViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Screens.ScreenParameterViewModel>
    {
        private readonly IServiceProvider _provider;

        public ScreenParameterViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Screens.ScreenParameterViewModel ITreeViewModelFactory<Data.ViewModels.Screens.ScreenParameterViewModel>.Create()
        {
            // Always throws NotSupportedException, so callers must go through the overload that
            // takes a model.
            throw new NotSupportedException();
        }

        Data.ViewModels.Screens.ScreenParameterViewModel ITreeViewModelFactory<Data.ViewModels.Screens.ScreenParameterViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // A model that is not a ScreenParameter makes the cast throw InvalidCastException.
            return new Data.ViewModels.Screens.ScreenParameterViewModel((SolveLix.CodeCruiser.Data.Screens.ScreenParameter)model);
        }
    }
}
