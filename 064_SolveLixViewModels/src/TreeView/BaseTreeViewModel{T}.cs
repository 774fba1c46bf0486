/*
 * Typed layer over BaseTreeViewModel that exposes the wrapped model as T by casting the
 * properties' model, which must therefore hold a T.
 */
using SolveLix.Data;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels.TreeView.Properties;

namespace SolveLix.ViewModels.TreeView
{
    public abstract class BaseTreeViewModel<T> : BaseTreeViewModel, ITreeItemViewModel where T : ITreeItemModel
    {
        protected BaseTreeViewModel(IModelProperties properties, System.Func<ITreeItemViewModel, bool> visibleChildrenFilter = null) : base(properties, visibleChildrenFilter)
        {
        }
        
        public T Model => (T)_properties.Model;
        ITreeItemModel ITreeItemViewModel.Model => Model;
        
    }

}
