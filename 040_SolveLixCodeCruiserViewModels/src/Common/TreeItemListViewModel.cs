/*
 * List of tree items that are children of a parent tree item, where adding and deleting go through
 * the parent instead of straight through the list. Every selection change raises
 * SelectedItemChanged. The explicit IDataSelectionViewModel members report and accept the
 * selection as a tree item.
 */
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using System;
using System.Collections.ObjectModel;

namespace SolveLix.CodeCruiser.ViewModels.Common;

public abstract class TreeItemListViewModel<T, TParent> : DataSelectionListViewModel<T, TParent>, IDocumentAreaViewModel, IDataSelectionViewModel
    where T : class, ITreeItemViewModel
    where TParent : ITreeItemViewModel
{
    #region Events
    public event EventHandler<SelectedItemChangedEventArgs>? SelectedItemChanged;
    private void OnSelectedItemChanged(SelectedItemChangedEventArgs e)
    {
        SelectedItemChanged?.Invoke(this, e);
    }
    #endregion

    #region Construction
    protected TreeItemListViewModel(TParent parent, ITreeViewModelFactory treeItemViewModelFactory, ICommandFactory commandFactory,
        IWindowsService windowsService, IExceptionLogService exceptionService, ObservableCollection<T>? allItems = null) 
        : base(parent, commandFactory, windowsService, exceptionService, allItems)
    {
        TreeItemViewModelFactory = treeItemViewModelFactory;
    }
    #endregion

    #region Properties
    protected ITreeViewModelFactory TreeItemViewModelFactory { get; set; }
    public override T? SelectedItem
    {
        get => base.SelectedItem;
        set
        {
            base.SelectedItem = value;
            RaiseSelectedItem();
        }
    }

    ITreeItemViewModel IDataSelectionViewModel.SelectedItem => SelectedItem!;
    #endregion

    #region Overrides
    /// <summary>
    /// The cast to object? makes this a reference comparison between T and TParent, so a selected
    /// parent does not count as an active item.
    /// </summary>
    protected override bool HasActiveItem => base.HasActiveItem && SelectedItem != (object?)Parent;

    protected override T DoAdd()
    {
        // Unlike the base DoAdd, nothing is added to AllItems here; the new child comes from the
        // parent's AddChild inside CreateNew.
        SelectedItem = CreateNew();
        return SelectedItem;
    }
    protected override bool Delete(T item) => Parent.RemoveChild(item);
    protected override T CreateNew()
    {
        // A model from CreateModel takes precedence; the factory builds one for type T only when
        // CreateModel returns null.
        var model = CreateModel() ?? TreeItemViewModelFactory.CreateModel(typeof(T));
        return (T)Parent.AddChild(model);
    }
    protected virtual ITreeItemModel? CreateModel() => null;
    #endregion

    /// <summary>
    /// as T turns an item of another type into null instead of throwing, as the base Init's cast
    /// would.
    /// </summary>
    void IDataSelectionViewModel.Init(ITreeItemViewModel? selectedItem) => SelectedItem = selectedItem as T;

    public void RaiseSelectedItem(bool selectAsListItem = true)
    {
        OnSelectedItemChanged(new(SelectedItem!, selectAsListItem));
    }
}
