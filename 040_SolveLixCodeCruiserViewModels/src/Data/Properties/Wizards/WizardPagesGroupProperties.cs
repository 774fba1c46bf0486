/*
 * Property set for a group of wizard pages. The display name and description pass straight through
 * to the group model, with a change notification on each write. An applicable condition editor is
 * built once the view model is initialized, drawing its member and link lists from the parent
 * wizard.
 */
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using System.ComponentModel.DataAnnotations;
using SolveLix.ViewModels.EditorAttributes;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public sealed class WizardPagesGroupProperties : BaseProperties<WizardPagesGroup, WizardPagesGroupViewModel>
    {
        #region UI Properties

        #region Basic

        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "DisplayName", GroupName = "UserInterface", Description = "DisplayNameDesc")]
        public string DisplayName { get => Model.DisplayName; set { Model.DisplayName = value; OnPropertyChanged(); } }


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "Description", GroupName = "UserInterface", Description = "DescriptionDesc")]
        public string Description { get => Model.Description; set { Model.Description = value; OnPropertyChanged(); } }


        [GUIDataFilter()]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "ApplicableCondition", Description = "ApplicableConditionDesc", GroupName = "UserInterface", Order = 50)]
        public IDropDownFilterModel VisibleCondition { get; private set; }

        #endregion

        #endregion

        protected override void AfterViewModelInitialization()
        {
            base.AfterViewModelInitialization();

            var wizard = ViewModel.GetParent<WizardViewModel>(false);

            // The condition is stored in Model.ApplicableCondition without a change notification.
            // The lists are fetched lazily from the captured wizard, so later changes to the
            // wizard show up.
            VisibleCondition = new DropDownFilterModel(TypesManager, () => Model.ApplicableCondition, s => Model.ApplicableCondition = s, 
                () => wizard.GetLeftMembers(),
                () => wizard.GetRightLinks());
        }
    }
}
