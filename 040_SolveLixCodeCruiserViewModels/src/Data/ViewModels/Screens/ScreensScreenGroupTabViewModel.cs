/*
 * List tab for a screen group, built through a scoped factory with the group as parent and the
 * group's children as its items. It offers one add-new entry for screens and a move command that
 * transfers the selected screen's model to another group. Add-entry visibility is refreshed on
 * construction and after every change to the item list.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;

using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.Common.Collections;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;

[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
public sealed class ScreensScreenGroupTabViewModel : TreeItemListViewModel<ITreeItemViewModel, BaseTreeViewModel>
{
    private readonly IAddChildrenService _addChildrenService;

    public AddNewByViewModelTypeViewModel[] AddNewItemModels { get; private set; }

    public ICommand AddChildCommand { get; private set; }
    public ICustomCommand MoveToCommand { get; private set; }

    /// <summary>
    /// The grandparent's children, the group's siblings, are the offered move targets.
    /// </summary>
    public ObservableCollection<ITreeItemViewModel> MoveToScreenGroups => Parent.Parent.Children;

    public ScreensScreenGroupTabViewModel(
        ScreenGroupViewModel parent,
        ITreeViewModelFactory treeItemViewModelFactory,
        ICommandFactory commandFactory,
        IWindowsService windowsService,
        IExceptionLogService exceptionService,
        IAddChildrenService addChildrenService)
        : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, parent.Children)
    {
        _addChildrenService = addChildrenService;

        // Commands are created before the add entries so both exist once the constructor returns.
        RegisterCommands(commandFactory);

        AddNewItemModels = new[]
        {
            addChildrenService.GetAddNewItem(typeof(ScreenViewModel)),
        };

        // AddNewItemModels must already be assigned here, since the visibility refresh reads it.
        RefreshAddItemsVisibility();
    }

    #region Commands

    private void RegisterCommands(ICommandFactory commandFactory)
    {
        AddChildCommand = commandFactory.CreateCommand<AddNewViewModel>("AddChild", DoAddChild);
        // Moving is enabled only with a selection and a target other than this group.
        MoveToCommand = commandFactory.CreateCommand<ScreenGroupViewModel>("MoveTo",
            DoMoveTo, screenGroup => SelectedItem != null && screenGroup != Parent);
    }

    private void DoAddChild(AddNewViewModel addItem)
    {
        var child = addItem.CreateNewChild(Parent);
        // The new child is selected right away.
        child.IsSelected = true;
    }

    private void DoMoveTo(ScreenGroupViewModel newGroup)
    {
        // The model is taken before removal, since SelectedItem refers to the view model being
        // removed.
        var model = SelectedItem.Properties.Model;

        Parent.RemoveChild(SelectedItem);

        newGroup.AddChild(model);

        // Selection is cleared because the item no longer belongs to this list.
        SelectedItem = null;
    }

    #endregion


    protected override void OnAllItemsChanged(NotifyCollectionChangedEventArgs e)
    {
        RefreshAddItemsVisibility();

        base.OnAllItemsChanged(e);
    }

    private void RefreshAddItemsVisibility()
    {
        _addChildrenService.RefreshVisibility(AddNewItemModels, Parent);
    }
}
