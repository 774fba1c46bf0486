/*
 * Maps a screen-block relation tree item to the view model shown in a screen's relations tab. Only
 * the overload that takes a model produces an instance.
 */
using System;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ScreenBlockRelationViewModelFactory : ITreeViewModelFactory<Data.ViewModels.Screens.Tabs.Relations.ScreenBlockRelationViewModel>
    {
        private readonly IServiceProvider _provider;

        public ScreenBlockRelationViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.Screens.Tabs.Relations.ScreenBlockRelationViewModel ITreeViewModelFactory<Data.ViewModels.Screens.Tabs.Relations.ScreenBlockRelationViewModel>.Create()
        {
            // Always throws NotSupportedException. This view model has no form without its model.
            throw new NotSupportedException();
        }

        Data.ViewModels.Screens.Tabs.Relations.ScreenBlockRelationViewModel ITreeViewModelFactory<Data.ViewModels.Screens.Tabs.Relations.ScreenBlockRelationViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // The cast to ScreenBlockRelation throws InvalidCastException for any other model
            // type. Apart from the cast, the model is passed to the constructor unchanged.
            return new Data.ViewModels.Screens.Tabs.Relations.ScreenBlockRelationViewModel((SolveLix.CodeCruiser.Data.Screens.ScreenBlockRelation)model);
        }
    }
}
