/*
 * Represents an "add new" entry for one screen block view model type in the block region combo
 * box. The name and icon come from the add-children item, and the name is formatted with its
 * header. Each GetScreenBlock call creates a new view model through the root factory, parented to
 * the given tree item. The entry reports IsFactory true and is never inline.
 */
using System;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.AddChildren;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

internal sealed class ScreenBlockFactoryDecorator : IScreenBlockDecorator
{
	private readonly AddNewByViewModelTypeViewModel _addNewViewModel;

	public ScreenBlockFactoryDecorator(BaseTreeViewModel parent, AddNewByViewModelTypeViewModel addNewViewModel)
	{
		Parent = parent;
		_addNewViewModel = addNewViewModel;
	}

	public string Name
	{
		get { return String.Format(Resources.BlockRegionScreenBlockEditor_AddNewHeaderFormat, _addNewViewModel.Header); }
	}

	public string IconName
	{
		get { return _addNewViewModel.IconName; }
	}

	public bool IsFactory
	{
		get { return true; }
	}

	public bool Inline
	{
		get { return false; }
	}

	public IScreenBlockViewModel GetScreenBlock()
	{
		// A new instance on every call, so callers must keep the result rather than call again.
		return (IScreenBlockViewModel) Parent.Root.Factory.CreateViewModel(_addNewViewModel.ViewModelType, Parent);
	}

	private BaseTreeViewModel Parent { get; set; }
}
