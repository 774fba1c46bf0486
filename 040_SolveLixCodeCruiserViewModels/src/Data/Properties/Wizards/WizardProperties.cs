/*
 * Part of the wizard's property set. It passes export exclusion, the wizard's primary model and
 * its image through to the wizard model. Choosing a different primary model also makes the view
 * model remap its controls. The model and image setters both return early when the value does not
 * change, so no notification is raised for a repeated choice.
 */
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Contracts.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.ViewModels.TreeView;
using System.ComponentModel.DataAnnotations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public sealed partial class WizardProperties : BaseProperties<Wizard, WizardViewModel>
    {
        #region UI Properties



        #region Basic
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "ExcludeFromExport", Description = "ExcludeFromExportDesc", GroupName = "Basic")]
        public bool ExcludeFromExport { get => Model.ExcludeFromExport; set { Model.ExcludeFromExport = value; OnPropertyChanged(); } }


        /// <summary>
        /// The choices come from WizardModels, and the selection is stored as a tree key.
        /// </summary>
        [GUITreeViewModelComboBox(ItemsSourceBinding = "WizardModels")]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "WizardModel", Description = "WizardModelDesc", GroupName = "Basic")]
        public TreeItemKey PrimaryEntity
        {
            // Converts the wizard's current model into the key the combo box compares against.
            get => Model.Model.GetTreeKey();
            set
            {
                // Turns the chosen key back into a model object. If it equals the current model,
                // nothing is remapped and no notification is raised.
                var model = ResolveWizardModel(value);
                if (Model.Model == model)
                    return;

                Model.Model = model;
                // Runs after Model.Model has been assigned, so the controls are remapped against
                // the new primary model.
                ViewModel.RemapControls();
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Offers a button to clear the selection. Image packs are listed by their DisplayName.
        /// </summary>
        [GUIComboBox(ItemsSourceBinding = nameof(Images), DisplayMemberPath = nameof(ResImagePackLink.DisplayName), ClearSelectionButtonVisible = true)]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "EntityImage", Description = "EntityImageDesc", GroupName = "Basic", Order = 2)]
        public ResImagePackLink Image
        {
            get => Model.ImageLink;
            set
            {
                // An equal link returns early, which avoids a redundant change notification.
                if (Model.ImageLink == value)
                    return;

                Model.ImageLink = value;
                OnPropertyChanged();
            }
        }


        #endregion

        #endregion
    }
}
