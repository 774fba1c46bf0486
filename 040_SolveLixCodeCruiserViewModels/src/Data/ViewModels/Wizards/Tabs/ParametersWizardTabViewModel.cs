/*
 * Backs a wizard's parameters tab, listing the parent wizard's children that are
 * WizardParameterViewModel. Adding a parameter also adds a parameter input to every screen of the
 * enclosing module. It then refreshes the inputs of each wizard action in the module's screens
 * that targets this wizard. Deleting a parameter first removes that input from every screen and
 * then deletes the item.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.ViewModels.TreeView;
using System;
using System.Linq;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView.AddChildren;
using SolveLix.ViewModels.TreeView.Tabs;
using SolveLix.Common.Logging;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class ParametersWizardTabViewModel : TreeItemListViewModel<WizardParameterViewModel, WizardViewModel>
    {
        /// <summary>
        /// Source of the current module, whose screens are searched for wizard actions after a
        /// parameter is added.
        /// </summary>
        private readonly ISolutionService _solutionService;

        public ParametersWizardTabViewModel(WizardViewModel parent,
            ISolutionService solutionService,
            ITreeViewModelFactory treeItemViewModelFactory, 
            ICommandFactory commandFactory, 
            IWindowsService windowsService, 
            IExceptionLogService exceptionService)
            : base(parent, treeItemViewModelFactory, commandFactory, windowsService, exceptionService, 
                parent.Children.ToObservable(m => (WizardParameterViewModel)m, vm => vm, item => item is WizardParameterViewModel))
        {
            _solutionService = solutionService;
        }

        /// <summary>
        /// Order matters here. The parameter is created first, so that its model exists when screen
        /// mappings are added and when actions refresh their inputs.
        /// </summary>
        protected override WizardParameterViewModel DoAdd()
        {
            WizardParameterViewModel viewModel = base.DoAdd();
            AddScreenMappings(viewModel);

            // Walks module, screen groups, screens, every descendant of each screen, action owners
            // and their actions. It keeps the wizard actions whose Wizard equals this wizard's
            // model. The cast throws if the solution's module is not a Module.
            IWizardAction[] wizardActions = ((Module)_solutionService.Value.Module).ScreenGroups
                .SelectMany(screenGroup => screenGroup.Screens)
                .SelectMany(screen => screen.Children.Recursive())
                .OfType<IActionOwner>()
                .SelectMany(actionOwner => actionOwner.Actions)
                .OfType<IWizardAction>()
                .Where(action => Equals(action.Wizard, Parent.Model))
                .ToArray();

            // Each matching action re-reads its inputs so that it picks up the new parameter.
            Array.ForEach(wizardActions, action => action.RefreshInputs(null));

            return viewModel;
        }

        private void AddScreenMappings(WizardParameterViewModel viewModel)
        {
            foreach (ScreenViewModel screen in Parent.GetParent<ModuleViewModel>(false).GetScreens())
            {
                // Passes the wizard's bound model together with the new parameter's model to each
                // screen.
                screen.AddParameterInput(Parent.Properties.Model.Model, viewModel.Model);
            }
        }

        protected override bool Delete(WizardParameterViewModel item)
        {
            // The inputs are removed from every screen before base.Delete runs, whatever that call
            // returns.
            RemoveScreenMappings(item);

            return base.Delete(item);
        }

        private void RemoveScreenMappings(WizardParameterViewModel viewModel)
        {
            foreach (ScreenViewModel screen in Parent.GetParent<ModuleViewModel>(false).GetScreens())
            {
                screen.DeleteInput(viewModel.Model);
            }
        }
    }
}
