/*
 * Base for list view models that belong to a parent object and can be seeded with a selection from
 * the tree. It keeps the parent passed at construction. Through the explicit
 * IDataSelectionViewModel members it reports no selection, while Init copies a given tree item
 * into SelectedItem.
 */
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using System.Collections.ObjectModel;

namespace SolveLix.CodeCruiser.ViewModels.Common;
public abstract class DataSelectionListViewModel<T, TParent> : ListViewModel<T>, IDataSelectionViewModel
    where T : class
{
    #region Constructors
    protected DataSelectionListViewModel(TParent parent, ICommandFactory commandFactory,
        IWindowsService windowsService, IExceptionLogService exceptionService, ObservableCollection<T>? allItems = null) 
        : base(commandFactory, windowsService, exceptionService, allItems)
    {
        Parent = parent;
    }
    #endregion

    #region Properties
    public TParent Parent {  get; private set; }
    #endregion

    #region IDataSelection implement
    ITreeItemViewModel? IDataSelectionViewModel.SelectedItem => null;
    void IDataSelectionViewModel.Init(ITreeItemViewModel? selectedItem)
    {
        // A direct cast: an item that is not a T throws InvalidCastException, while null clears
        // the selection.
        SelectedItem = (T?)selectedItem;
    }
    #endregion
}
