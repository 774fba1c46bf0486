/*
 * Tree item view models that also own a document area, built lazily the first time Area is read.
 * The area comes from the factory delegate passed to the constructor. A DocumentAreaViewModel
 * initialised with this item is used instead when no delegate is given, when the delegate returns
 * null, or when it throws. InvalidateDocumentArea discards the cached area so that the next read
 * builds a new one.
 */
using System;
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.TreeView
{
    public abstract class BaseTreeAreaViewModel<T, TProperties> : 
        BaseTreeViewModel<T>, IDocumentAreaHolderTreeItemViewModel
        where TProperties : ModelProperties<T>, new()
        where T : class, ITreeItemModel
    {
        private readonly Func<BaseTreeAreaViewModel<T, TProperties>, IDocumentAreaViewModel> _areaFactoryFunc;
        private Lazy<IDocumentAreaViewModel> _documentAreaViewModel;

        private static IDocumentAreaViewModel CreateDefaultArea(ITreeItemViewModel parent)
        {
            var result = new DocumentAreaViewModel();
            result.Init(parent);
            
            return result;
        }

        protected BaseTreeAreaViewModel(T model, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null) :
            this(model, null, visibleChildrenFilter)
        {
        }
        
        protected BaseTreeAreaViewModel(T model, Func<BaseTreeAreaViewModel<T, TProperties>, IDocumentAreaViewModel> areaFunc, Func<ITreeItemViewModel, bool> visibleChildrenFilter = null) :
            base(ModelProperties<T>.Create<TProperties>(model), visibleChildrenFilter)
        {
            // A null delegate falls back to the default area builder, so _areaFactoryFunc is never
            // null.
            _areaFactoryFunc = areaFunc ?? CreateDefaultArea;
            _documentAreaViewModel = CreateAreaLazy();
        }

        public TProperties Properties => (TProperties)_properties;

        public IDocumentAreaViewModel Area => _documentAreaViewModel.Value;

        IDocumentAreaViewModel IDocumentAreaHolderViewModel.Area => Area;
        /// <summary>
        /// Always active, so DocumentViewModel lookups from this item or any of its descendants
        /// stop here.
        /// </summary>
        bool IDocumentAreaHolderTreeItemViewModel.IsActive => true;

        protected void InvalidateDocumentArea()
        {
            _documentAreaViewModel = CreateAreaLazy();
            OnPropertyChanged(nameof(Area));
        }

        private Lazy<IDocumentAreaViewModel> CreateAreaLazy()
        {
            // The true flag makes the Lazy thread-safe, so concurrent first reads build the area
            // only once.
            return new Lazy<IDocumentAreaViewModel>(() =>
            {
                try
                {
                    return _areaFactoryFunc(this) ?? CreateDefaultArea(this);
                }
                catch
                {
                    return CreateDefaultArea(this);
                }
            }, true);
        }
    }
}
