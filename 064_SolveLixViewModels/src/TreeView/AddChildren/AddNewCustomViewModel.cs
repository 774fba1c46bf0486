/*
 * Makes an "add new" menu entry whose child model comes from a caller-supplied delegate and whose
 * availability an optional predicate narrows.
 */
using System;
using SolveLix.Data.Contracts;

namespace SolveLix.ViewModels.TreeView.AddChildren
{
    /// <summary>
    /// Adds the model built by a delegate; a delegate returning null adds nothing.
    /// </summary>
    public class AddNewCustomViewModel : AddNewViewModel
    {
        private readonly Func<ITreeItemViewModel, ITreeItemModel> _createModel;
        private readonly Func<ITreeItemViewModel, bool> _canExecute;

        public AddNewCustomViewModel(string header, Func<ITreeItemViewModel, ITreeItemModel> createModel,
            string iconName = null, Func<ITreeItemViewModel, bool> canExecute = null)
            : base(header, iconName)
        {
            _createModel = createModel;
            _canExecute = canExecute;
        }

        public override bool CanExecute(ITreeItemViewModel parent)
        {
            // The base check comes first, so the predicate only runs on a non-null parent; a null
            // predicate adds no condition.
            return base.CanExecute(parent) && (_canExecute == null || _canExecute(parent));
        }

        public override ITreeItemViewModel CreateNewChild(ITreeItemViewModel parent)
        {
            var model = _createModel(parent);
            // Otherwise parent.AddChild places the model and its result is returned.
            return model == null ? null : parent.AddChild(model);
        }
    }
}
