/*
 * Tree view model base that builds a TProperties object from the model through
 * ModelProperties<T>.Create and exposes it, typed, through Properties, hiding the untyped base
 * member.
 */
using System;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.TreeView
{
    public abstract class BaseTreeViewModel<T, TProperties> : BaseTreeViewModel<T>
        where TProperties: ModelProperties<T>, new()
        where T : class, ITreeItemModel
    {
        protected BaseTreeViewModel(T model, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null) :
            base(ModelProperties<T>.Create<TProperties>(model), visibleChildrenFilter)
        {
        }
        
        public TProperties Properties => (TProperties)_properties;
    }
}
