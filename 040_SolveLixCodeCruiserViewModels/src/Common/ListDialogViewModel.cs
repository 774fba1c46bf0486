/*
 * Dialog content for editing a list of items with add, delete, cut, copy, paste, clone and reorder
 * commands. The constructor creates the commands, and each one pairs a Do method with a Can check.
 * Derived classes supply CreateNew and may override the hooks for deleting, fixing duplicated
 * values and refusing a paste. Cut and copy store the item in a static buffer shared by every
 * dialog of the same item type. Paste and clone add the result of ProcessClone, not the stored
 * object.
 */
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Input;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Common;

public abstract partial class ListDialogViewModel<T> : StandardDialogContentViewModel, IListDialogViewModel, IListDialogView   
    where T : class
{
    #region Construction

    protected ListDialogViewModel(IDialogCommands commands, ICommandFactory commandFactory, IEnvironmentService environment, ObservableCollection<T>? allItems =  null)
        : base(commands, DialogButtons.Ok)
    {
        CommandFactory = commandFactory;
        EnvironmentService = environment;

        RegisterCommands(commandFactory);

        _allItems = allItems ?? new AdvObservableCollection<T>();
    }
    #endregion

    #region Properties

    protected ICommandFactory CommandFactory { get; private set; }
    protected IEnvironmentService EnvironmentService { get; private set; }

    public ICommand AddCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand CutCommand { get; private set; }
    public ICommand CopyCommand { get; private set; }
    public ICommand PasteCommand { get; private set; }
    public ICommand CloneCommand { get; private set; }
    public ICommand MoveDownCommand { get; private set; }
    public ICommand MoveUpCommand { get; private set; }

    private ObservableCollection<T>? _allItems;
    public ObservableCollection<T>? AllItems
    {
        get => _allItems;
        protected set
        {
            _allItems = value;
            // Replacing the list clears the selection, since the old selected item may not belong
            // to the new list.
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
            if (_selectedItem == value)
                return;

            _selectedItem = value;
            OnPropertyChanged("SelectedItem");
        }
    }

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
        CutCommand = commandFactory.CreateCommand("Cut", DoCut, CanCut);
        CopyCommand = commandFactory.CreateCommand("Copy", DoCopy, CanCopy);
        PasteCommand = commandFactory.CreateCommand("Paste", DoPaste, CanPaste);
        CloneCommand = commandFactory.CreateCommand("Clone", DoClone, CanClone);
        MoveDownCommand = commandFactory.CreateCommand("MoveDown", DoMoveDown, CanMoveDown);
        MoveUpCommand = commandFactory.CreateCommand("MoveUp", DoMoveUp, CanMoveUp);
    }
    #endregion Commands

    #region Commands actions
    #region Can
    /// <summary>
    /// The buffer's runtime type must equal T exactly, so an item of a type derived from T cannot
    /// be pasted.
    /// </summary>
    protected virtual bool CanPaste() => Buffer != null && typeof(T) == Buffer.GetType();
    protected virtual bool CanCopy() => SelectedItem != null;
    protected virtual bool CanCut() => SelectedItem != null;
    protected virtual bool CanAdd() => true;
    /// <summary>
    /// Uses Equals, so an item whose Equals matches the first element also counts as first, even if
    /// it is a different instance.
    /// </summary>
    protected virtual bool CanMoveUp() => SelectedItem != null && !SelectedItem.Equals(AllItems![0]);
    protected virtual bool CanMoveDown() => SelectedItem != null && !SelectedItem.Equals(AllItems![AllItems!.Count - 1]);
    protected virtual bool CanClone() => SelectedItem != null;
    protected virtual bool CanDelete() => SelectedItem != null;
    #endregion

    #region Do
    protected virtual void DoMoveUp()
    {
        // The selection is saved and set back after the move so that it follows the moved item.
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
    protected virtual void DoDelete()
    {
        // ProcessDelete runs while the item is still in the list, so derived classes can tidy
        // related data first.
        ProcessDelete(SelectedItem!);
        AllItems!.Remove(SelectedItem!);
    }

    protected virtual T DoAdd()
    {
        var newItem = CreateNew();

        AllItems!.Add(newItem);
        SelectedItem = newItem;

        return SelectedItem;
    }
    protected virtual void DoCut()
    {
        Buffer = SelectedItem;
        // The buffer keeps the removed item itself; a later paste inserts a clone of it, not this
        // object.
        DoDelete();
    }
    protected virtual void DoCopy() => Buffer = SelectedItem;
    protected virtual void DoPaste()
    {
        var cloned = ProcessClone((T)Buffer!);
        UpdateDuplicatedPropValues(cloned);
        // When ReferencesToOuterObjects reports true, the clone, already adjusted for duplicates,
        // is dropped and nothing is added.
        if (ReferencesToOuterObjects()) return;

        // Unlike DoAdd, paste and clone leave the selection on the original item.
        AllItems!.Add(cloned);
    }
    protected virtual void DoClone()
    {
        var cloned = ProcessClone(SelectedItem!);
        UpdateDuplicatedPropValues(cloned);
        AllItems!.Add(cloned);
    }
    #endregion
    #endregion

    #region Virtual methods
    /// <summary>
    /// Static in a generic class, so each closed type T has its own buffer, shared by all dialogs
    /// of that type.
    /// </summary>
    public static object? Buffer;
    protected virtual void ProcessDelete(T selectedItem)
    {

    }
    protected virtual void UpdateDuplicatedPropValues(T clonedBuffer)
    {
    }

    protected virtual bool ReferencesToOuterObjects()
    {
        return false;
    }

    /// <summary>
    /// Always appends Copy first, then numbers the value while it is still taken: Item becomes
    /// ItemCopy, then ItemCopy2 if that exists, then ItemCopy3, and so on. The counter starts at 1
    /// but is pre-incremented, so ItemCopy1 never appears.
    /// </summary>
    protected virtual void ModifyStringIfDuplicates(Func<string, bool> propDuplicates, Func<string> getProp, Action<string> setProp)
    {
        var copyPart = getProp() + "Copy";
        setProp.Invoke(copyPart);

        int copyPostfix = 1;
        while (propDuplicates(getProp()))
        {
            setProp(string.Format("{0}{1}", copyPart, ++copyPostfix));
        }
    }
    #endregion

    #region Abstract methods
    protected abstract T CreateNew();
    #endregion

}
