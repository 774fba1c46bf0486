/*
 * Exposes a block region's screen block as one selectable property whose combo box lists the
 * decorators built by GetScreenBlockDecorators. Selecting a factory decorator creates a new screen
 * block, marks it inline, renames it, and stores it wrapped in a plain ScreenBlockDecorator, so
 * the stored decorator is not a factory. AfterViewModelInitialization rebuilds the selection from
 * Model.ScreenBlock through the same setter. Inline blocks get a view model from the root factory,
 * and shared blocks are looked up among the enclosing module's screen blocks. Setting
 * ScreenBlockViewModel hands the previous view model to ViewModel.RefreshScreenBlockModel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ScreenBlocks;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.ViewModels.EditorAttributes;
using WpfResources = SolveLix.CodeCruiser.ViewModels.Properties.DisplayResources;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class BlockRegionProperties : BaseProperties<BlockRegion, BlockRegionViewModel>
{
	private IScreenBlockDecorator _screenBlockDecorator;
	private IScreenBlockViewModel _screenBlockViewModel;

	[Display(ResourceType = typeof(WpfResources), Name = "ScreenBlock", GroupName = "Basic")]
	[GUIComboBox(ItemsSourceBinding = "ScreenBlockDecorators", Style = "ScreenBlockDecoratorComboBoxStyle")]
	public object ScreenBlockDecorator
	{
		get { return _screenBlockDecorator; }
		set
		{
			// Decorator equality compares the wrapped view models, so choosing the block that is
			// already selected changes nothing. It also means that when value is null here,
			// _screenBlockDecorator is not null.
			if (Equals(value, _screenBlockDecorator))
				return;

			var decorator = (IScreenBlockDecorator) value;
			var enableInlined = false;

			if (value == null)
			{
				// If the cleared block was inline, its entry has to leave the decorator list, so
				// the list is refreshed below.
				enableInlined = _screenBlockDecorator.Inline;
				_screenBlockDecorator = null;
				ScreenBlockViewModel = null;
			}
			else
			{
				// A factory entry yields a new view model on each GetScreenBlock call, so it is
				// called once and the result is kept in a plain decorator.
				if (decorator.IsFactory)
				{
					var screenBlock = decorator.GetScreenBlock();
					((IScreenBlock)screenBlock.Properties.Model).Inline = true;
					screenBlock.Properties.Name = String.Format(Resources.InlineScreenBlock_NameFormat, screenBlock.Properties.Name);
					decorator = new ScreenBlockDecorator(screenBlock);
					// The new inline block is added to the list of choices, so the list has to be
					// rebuilt.
					enableInlined = true;
				}
				_screenBlockDecorator = decorator;
				// The field is assigned first, so the ScreenBlockViewModel setter and its refresh
				// already see the new decorator.
				ScreenBlockViewModel = _screenBlockDecorator.GetScreenBlock();
			}

			OnPropertyChanged("ScreenBlockDecorator");
			if (enableInlined)
				OnPropertiesChanged("ScreenBlockDecorators");
		}
	}

	[System.ComponentModel.Browsable(false)]
	public IScreenBlockViewModel ScreenBlockViewModel
	{
		get { return _screenBlockViewModel; }
		private set
		{
			var oldValue = _screenBlockViewModel;
			_screenBlockViewModel = value;
			// The field already holds the new value when the refresh runs, and the old one is
			// passed so the view model can tell what was replaced.
			ViewModel.RefreshScreenBlockModel(oldValue);
			OnPropertyChanged("ScreenBlockViewModel");
		}
	}

	[System.ComponentModel.Browsable(false)]
	public IEnumerable<IScreenBlockDecorator> ScreenBlockDecorators
	{
		get { return GetScreenBlockDecorators(); }
	}

	[System.ComponentModel.Browsable(false)]
	public bool HasScreenBlock
	{
		get { return _screenBlockViewModel != null; }
	}

	[System.ComponentModel.Browsable(false)]
	public bool IsValid
	{
		// The && stops before Properties is read when no block is selected.
		get { return HasScreenBlock && ScreenBlockViewModel.Properties.IsValid; }
	}

	protected override void AfterViewModelInitialization()
	{
		// Uses the public setter, so a null or unmatched model leaves the selection empty and no
		// list refresh is raised.
		ScreenBlockDecorator = CreateScreenBlockDecorator(Model.ScreenBlock);
	}

	private IScreenBlockDecorator CreateScreenBlockDecorator(IScreenBlock value)
	{
		if (value == null)
			return null;
		IScreenBlockViewModel viewModel;
		// An inline block belongs to this region, so it gets its own view model parented to
		// ViewModel. A shared block is matched by model reference among the module's blocks, and a
		// miss returns null.
		if (value.Inline)
		{
			viewModel = (IScreenBlockViewModel)ViewModel.Root.Factory.CreateViewModel(value, ViewModel);
		}
		else
		{
			viewModel =
				GetModuleDefinedScreenBlocks().FirstOrDefault(s => s.Properties.Model == value);
		}
		return viewModel == null ? null : new ScreenBlockDecorator(viewModel);
	}

	private IEnumerable<IScreenBlockDecorator> GetScreenBlockDecorators()
	{
		// Order of choices: the "add new" factories sorted by name, then the current inline block
		// if there is one, then the module's blocks sorted by name. For example, two block types A
		// and B, an inline X, and module blocks M1 and M2 give A, B, X, M1, M2.
		var list = new List<IScreenBlockDecorator>();
		list.AddRange(ViewModel.Root.Factory.SupportedViewModels.Where(t => typeof(IScreenBlockViewModel).IsAssignableFrom(t))
			.Select(t => new ScreenBlockFactoryDecorator(ViewModel, ViewModel.AddChildrenService.GetAddNewItem(t)))
			.OrderBy(d => d.Name));

		if (_screenBlockDecorator != null && _screenBlockDecorator.Inline)
			list.Add(_screenBlockDecorator);

		list.AddRange(GetModuleDefinedScreenBlocks().Select(sb => new ScreenBlockDecorator(sb))
			.OrderBy(d => d.Name));
		return list;
	}

	private IEnumerable<IScreenBlockViewModel> GetModuleDefinedScreenBlocks()
	{
		return ViewModel.GetParent<ModuleViewModel>(false).GetScreenBlocks();
	}
}
