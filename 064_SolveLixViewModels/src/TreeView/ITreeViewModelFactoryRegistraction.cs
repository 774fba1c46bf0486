/*
 * Registers model to view model pairs, either generically or by Type. The generic form requires a
 * parameterless model constructor, and the Type form assumes one unless told otherwise.
 */
using System;
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView
{
    public interface ITreeViewModelFactoryRegistraction
    {
        void Register<TModel, TViewModel>()
            where TModel : ITreeItemModel, new()
            where TViewModel : BaseTreeViewModel<TModel>;

        void Register(Type modelType, Type viewModelType, bool modelHasDefaultConstructor = true);
    }
}
