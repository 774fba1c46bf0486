/*
 * Builds the view model for one relation in a data object's relations tab. The tree item model it
 * receives is cast to a Relation and passed on as the only constructor argument.
 */
using System;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class RelationViewModelFactory : ITreeViewModelFactory<Data.ViewModels.DataObjects.Tabs.Relations.RelationViewModel>
    {
        private readonly IServiceProvider _provider;

        public RelationViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Data.ViewModels.DataObjects.Tabs.Relations.RelationViewModel ITreeViewModelFactory<Data.ViewModels.DataObjects.Tabs.Relations.RelationViewModel>.Create()
        {
            // Always throws NotSupportedException. A relation view model cannot exist without its
            // model.
            throw new NotSupportedException();
        }

        Data.ViewModels.DataObjects.Tabs.Relations.RelationViewModel ITreeViewModelFactory<Data.ViewModels.DataObjects.Tabs.Relations.RelationViewModel>.Create(SolveLix.Data.Contracts.ITreeItemModel model)
        {
            // Any model that is not a Relation makes this cast throw InvalidCastException before
            // the view model is constructed.
            return new Data.ViewModels.DataObjects.Tabs.Relations.RelationViewModel((SolveLix.CodeCruiser.Data.Relations.Relation)model);
        }
    }
}
