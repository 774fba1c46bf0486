/*
 * List view model for the parameters of one action implementation. Initialize binds it to a
 * parent, and any property change on the parent rebuilds the list from the parent's children.
 * Adding a parameter goes through the parent and then refreshes the inputs of every custom action,
 * on any screen, that uses that implementation. Deleting removes the child from the parent.
 * Initialize must be called with a non-null parent before adding or deleting, since both
 * dereference Parent.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using SolveLix.ViewModels.TreeView.Attributes;
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.ActionImplementations.Parameters
{
	[ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
	public sealed class ActionImplementationParametersViewModel : ListViewModel<ActionImplementationParameterViewModel>
	{
		private readonly ISolutionService _solutionService;

		private IActionImplementationViewModel _parent;

		public ActionImplementationParametersViewModel(
			ISolutionService solutionService,
			ICommandFactory commandFactory,
			IWindowsService windowsService,
			IExceptionLogService exceptionService)
			 : base(commandFactory, windowsService, exceptionService, null)
		{
			_solutionService = solutionService;
		}

		public void Initialize(IActionImplementationViewModel parent)
		{
			if (Parent != null)
			{
				// Detach from the previous parent first, so its later changes no longer rebuild
				// this list.
				Parent.Properties.PropertyChanged -= ActionProperties_PropertyChanged;
			}

			Parent = parent;

			if (Parent != null)
			{
				Parent.Properties.PropertyChanged += ActionProperties_PropertyChanged;
			}

			// Rebuilds immediately so the list reflects the new parent without waiting for a
			// change event.
			RefreshInputs();
		}

		private void ActionProperties_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			RefreshInputs();
		}

		private void RefreshInputs()
		{
			// Projects the parent's children as parameter view models; with no parent, AllItems
			// becomes null.
			AllItems = Parent?.Children.ToObservable(
				 model => model as ActionImplementationParameterViewModel,
				 model => model);
		}

		public IActionImplementationViewModel Parent
		{
			get { return _parent; }
			private set
			{
				_parent = value;
				OnPropertyChanged(nameof(Parent));
			}
		}

		protected override ActionImplementationParameterViewModel DoAdd()
		{
			// The parameter is created as a child of the parent, so it lands in the parent's
			// Children that RefreshInputs reads.
			var parameter = Parent.AddChild<ActionImplementationParameterViewModel>();

			// The new parameter was just added, so refresh all custom actions using the implementation.
			Array.ForEach(
				((SolveLix.CodeCruiser.Data.Module)_solutionService.Value.Module).ScreenGroups.SelectMany(screenGroup => screenGroup.Screens)       // Screens
					.SelectMany(screen => screen.Children.Recursive())                                          // Screen items
					.OfType<IActionOwner>()                                                                     // Action owners
					.SelectMany(actionOwner => actionOwner.Actions)                                             // Actions
					.OfType<ICustomAction>()                                                                    // Custom actions
					.Where(action => Equals(action.Implementation, (parameter.Parent as IActionImplementationViewModel)?.Model))   // Using the action implementation which holds the new parameter
					.ToArray(),
				 action => action.RefreshInputs());

			return parameter;
		}

		protected override bool Delete(ActionImplementationParameterViewModel selectedItem)
		{
			// Returns whether the parent actually removed the child.
			return Parent.RemoveChild(selectedItem);
		}

		protected override ActionImplementationParameterViewModel CreateNew()
		{
			// Parameters are only created through DoAdd via the parent, so this path is not
			// supported.
			throw new NotSupportedException();
		}
	}
}
