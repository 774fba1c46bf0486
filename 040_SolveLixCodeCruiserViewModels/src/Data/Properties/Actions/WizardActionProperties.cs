using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.CodeCruiser.ViewModels.Properties;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Actions
{
    /// <summary>
    /// Panel of an action that opens a wizard: the wizard to open.
    /// </summary>
    public sealed class WizardActionProperties : ActionBaseProperties<WizardAction, WizardActionViewModel>
    {
        /// <summary>
        /// The combo can change the wizard only while IsUserDefined is true.
        /// </summary>
        [GUITreeViewModelComboBox(ItemsSourceBinding = nameof(Wizards), IsEnabledBinding = nameof(IsUserDefined))]
        [Display(Name = "Wizard", GroupName = "Basic", ResourceType = typeof(DisplayResources), Order = 1)]
        public TreeItemKey Wizard
        {
            // Null when no wizard is set.
            get { return Model.Wizard?.GetTreeKey(); }
            set
            {
                // The key from the combo is resolved back to the wizard model before it is stored.
                Model.Wizard = ResolveWizard(value);
                OnPropertyChanged(nameof(Wizard));
            }
        }
    }
}
