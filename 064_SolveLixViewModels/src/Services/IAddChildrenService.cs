/*
 * Supplies the add-new entries used to create tree children. It also finds a single entry by view
 * model type and refreshes the visibility of a set of entries for a given parent item.
 */
using System;
using System.Collections.Generic;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;

namespace SolveLix.ViewModels.Services
{
    public interface IAddChildrenService
    {
        List<AddNewByViewModelTypeViewModel> GetAddNewItems();

        AddNewByViewModelTypeViewModel GetAddNewItem(Type viewModelType);

        void RefreshVisibility(IReadOnlyCollection<AddNewByViewModelTypeViewModel> addItems, ITreeItemViewModel parent);
    }
}
