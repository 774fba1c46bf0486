/*
 * Base for list view models whose items are edited in place, with add, delete and reorder
 * commands. Their availability follows the selection and an IsSystem flag that makes the list
 * read-only. The constructor builds the commands and subscribes to the collection, and replacing
 * AllItems moves the subscription so OnAllItemsChanged reports changes of the current list only.
 * Deletion works on the multi-selection when it holds items, otherwise on the single selection,
 * and then selects the first remaining item. Derived classes supply CreateNew and may override
 * Delete and the Can checks.
 */
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels;
using SolveLix.ViewModels.Services;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;

namespace SolveLix.CodeCruiser.ViewModels.Common;

public abstract class ListViewModel<T> : NotifyObject, IListDialogView 
    where T : class
{
    #region Construction

    protected ListViewModel(ICommandFactory commandFactory, IWindowsService windowsService, IExceptionLogService exceptionService, ObservableCollection<T>? allItems = null)
    {
        CommandFactory = commandFactory;
        WindowsService = windowsService;
        ExceptionService = exceptionService;

        RegisterCommands(commandFactory);

        // The handler is attached to the collection passed in or made here; a collection set
        // later through AllItems is watched instead by the setter.
        _allItems = allItems ?? new AdvObservableCollection<T>();
        _allItems.CollectionChanged += AllItems_CollectionChanged;
    }
    #endregion

    #region Properties
    protected ICommandFactory CommandFactory { get; private set; }
    protected IWindowsService WindowsService { get; private set; }
    protected IExceptionLogService ExceptionService { get; private set; }

    public ICommand AddCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand MoveDownCommand { get; private set; }
    public ICommand MoveUpCommand { get; private set; }

    private ObservableCollection<T>? _allItems;
    public ObservableCollection<T> AllItems
    {
        get => _allItems!;
        protected set
        {
            // Unhooking the old collection first stops its later changes from reaching
            // OnAllItemsChanged after it is replaced.
            if (_allItems != null) _allItems.CollectionChanged -= AllItems_CollectionChanged;
            _allItems = value;
            if (_allItems != null) _allItems.CollectionChanged += AllItems_CollectionChanged;
            SelectedItem = default(T);

            OnPropertyChanged("AllItems");
        }
    }

    private T? _selectedItem;
    public virtual T? SelectedItem
    {
        get => _selectedItem;
        set
        {
            // There is no equality check, so setting the same item again still raises a
            // notification.
            _selectedItem = value;
            OnPropertyChanged("SelectedItem");
        }
    }

    private List<T>? _selectedItems;
    /// <summary>
    /// Created on first read; DoDelete tests the field instead of the property so it doesn't create
    /// an empty list just to check it.
    /// </summary>
    public List<T> SelectedItems => _selectedItems ??= new List<T>();

    IEnumerable IListDialogView.AllItems => AllItems;
    object? IListDialogView.SelectedItem
    {
        get => SelectedItem;
        set => SelectedItem = (T?)value;
    }
    #endregion

    #region Command definition

    private void RegisterCommands(ICommandFactory commandFactory)
    {
        AddCommand = commandFactory.CreateCommand("Add", () => DoAdd(), CanAdd);
        DeleteCommand = commandFactory.CreateCommand("Delete", DoDelete, CanDelete);
        MoveDownCommand = commandFactory.CreateCommand("MoveDown", DoMoveDown, CanMoveDown);
        MoveUpCommand = commandFactory.CreateCommand("MoveUp", DoMoveUp, CanMoveUp);
    }
    #endregion Commands

    #region Commands actions
    #region Can

    protected virtual bool CanCopy() => HasActiveItem;
    protected virtual bool CanCut() => HasActiveItem && !IsSystem;
    /// <summary>
    /// Every Can check except CanAdd relies on this, so narrowing it in a derived class, for
    /// example to exclude a parent shown in the list, disables copy, cut, move, clone and delete
    /// together.
    /// </summary>
    protected virtual bool HasActiveItem => SelectedItem != null;
    protected virtual bool CanAdd() => !IsSystem;
    protected virtual bool CanMoveUp()
    {
        // The empty check must come first because indexing AllItems[0] on an empty list would
        // throw.
        if (AllItems.Count == 0) return false;
        // != compares references here, since T is only constrained to class.
        return HasActiveItem && SelectedItem != AllItems[0] && !IsSystem;
    }
    protected virtual bool CanMoveDown()
    {
        if (AllItems.Count == 0) return false;
        return HasActiveItem && SelectedItem != AllItems[AllItems!.Count - 1] && !IsSystem;
    }
    protected virtual bool CanClone() => HasActiveItem && !IsSystem;
    protected virtual bool CanDelete() => HasActiveItem && !IsSystem;
    public virtual bool IsSystem => false;
    public bool IsReadOnly => IsSystem;
    #endregion

    #region Do
    protected virtual void DoMoveUp()
    {
        var temp = SelectedItem;
        AllItems!.MoveUp(SelectedItem);
        SelectedItem = temp;
    }
    protected virtual void DoMoveDown()
    {
        var temp = SelectedItem;
        AllItems!.MoveDown(temp);

        SelectedItem = temp;
    }
    protected void DoDelete()
    {
        if(_selectedItems != null && SelectedItems.Count != 0)
        {
            bool wasDeleted = false;
            // Iterates over a copy, and |= does not short-circuit, so every selected item is tried
            // even after one removal has succeeded.
            foreach(var item in SelectedItems.ToArray())
            {
                wasDeleted |= Delete(item!);
            }
            if(wasDeleted)
            {
                // The selection moves only when something was actually removed, for example to the
                // first of three remaining items, or to null if the list is now empty.
                ProcessSelectAfterDelete();
            }
        }
        else
        {
            // With no multi-selection the single SelectedItem is deleted, and the result of Delete
            // decides whether the selection moves.
            if(Delete(SelectedItem!))
            {
                ProcessSelectAfterDelete();
            }
        }
    }

    protected virtual void ProcessSelectAfterDelete()
    {
        SelectedItem = AllItems!.FirstOrDefault();
    }

    /// <summary>
    /// Returns whether the item was found and removed; an override may remove it elsewhere, as
    /// TreeItemListViewModel does through its parent.
    /// </summary>
    protected virtual bool Delete(T item)
    {
        return AllItems!.Remove(item);
    }

    protected virtual T DoAdd()
    {
        var newItem = CreateNew();

        AllItems!.Add(newItem);
        SelectedItem = newItem;

        return SelectedItem;
    }
   
    #endregion
    #endregion

    #region Virtual methods

    protected virtual void UpdateDuplicatedPropValues(T clonedBuffer)
    {
    }

    protected virtual bool ReferencesToOuterObjects()
    {
        return false;
    }
    #endregion

    #region Abstract methods
    protected abstract T CreateNew();
    #endregion
    #region All items observe
    private void AllItems_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        // Forwarded so derived classes can react to list edits without managing the subscription
        // themselves.
        OnAllItemsChanged(e);
    }
    #endregion
    #region All items observe
    protected virtual void OnAllItemsChanged(NotifyCollectionChangedEventArgs e)
    {

    }
    #endregion
}
