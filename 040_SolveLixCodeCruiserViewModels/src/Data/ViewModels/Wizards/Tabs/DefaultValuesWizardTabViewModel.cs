/*
 * Backs a wizard's default-values tab. At construction it creates an inputs view model through the
 * injected factory and binds it to the parent wizard's model and its DefaultInputs. Init only
 * records the tree item that was selected.
 */
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Common;
using SolveLix.ViewModels;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public sealed class DefaultValuesWizardTabViewModel : NotifyObject, IDataSelectionViewModel, INotifyPropertyChanged
    {
        public DefaultValuesWizardTabViewModel(WizardViewModel parent, IInputsViewModelFactory inputsViewModelFactory)
        {
            InputsViewModel = inputsViewModelFactory.Create();
            // Both arguments are lambdas, so the inputs view model reads DefaultInputs and Model
            // from the parent each time it calls them, not from values captured here.
            InputsViewModel.Initialize(parent, () => parent.Model.DefaultInputs, true, () => parent.Model);
        }

        public InputsViewModel InputsViewModel
        {
            get;
            private set;
        }

        public ITreeItemViewModel SelectedItem
        {
            get;
            private set;
        }

        public void Init(ITreeItemViewModel selectedItem)
        {
            SelectedItem = selectedItem;
        }
    }
}
