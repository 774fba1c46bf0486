/*
 * Shared base for the page property sets. It exposes a wizard page's display name, banner title,
 * banner description and applicable condition, and writes each change straight into the page
 * model. Renaming is allowed only for step pages. The condition editor cannot exist before
 * AfterViewModelInitialization, because it needs the parent wizard view model to list members and
 * links.
 */
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.ViewModels.EditorAttributes;
using System.ComponentModel.DataAnnotations;
using SolveLix.CodeCruiser.ViewModels.Contracts.Filter;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public abstract class WizardPageProperties<T, TViewModel> : BaseProperties<T, TViewModel>
        where T : WizardPage
        where TViewModel : IWizardItemViewModel
    {
        #region UI Properties

        #region Basic
        /// <summary>
        /// Only pages of type Step can be renamed. For every other page type the name is fixed.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override bool CanEditName => Model.PageType == WizardPageType.Step;


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "DisplayName", GroupName = "UserInterface", Description = "DisplayNameDesc")]
        public string DisplayName { get => Model.DisplayName; set { Model.DisplayName = value; OnPropertyChanged(); OnPropertiesChanged(nameof(BannerTitle), nameof(BannerDescription)); } }


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "BannerTitle", GroupName = "UserInterface", Description = "BannerTitleDescription")]
        public string BannerTitle
        {
            get => Model.BannerTitle;
            set
            {
                Model.BannerTitle = value;
                OnPropertyChanged();
            }
        }


        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "BannerDescription", GroupName = "UserInterface", Description = "BannerDescriptionDescription")]
        public string BannerDescription
        {
            get => Model.BannerDescription;
            set
            {
                Model.BannerDescription = value;
                OnPropertyChanged();
            }
        }


        [GUIDataFilter()]
        [Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "ApplicableCondition", Description = "ApplicableConditionDesc", GroupName = "UserInterface", Order = 50)]
        public IDropDownFilterModel VisibleCondition { get; private set; }

        #endregion



        #endregion

        /// <summary>
        /// Runs the base initialization first, then creates the condition editor for the page.
        /// </summary>
        protected override void AfterViewModelInitialization()
        {
            base.AfterViewModelInitialization();

            var wizard = ViewModel.GetParent<WizardViewModel>(false);

            // The setter writes only to Model.ApplicableCondition and raises no change
            // notification. The member and link lists are fetched from the captured wizard each
            // time the editor asks for them.
            VisibleCondition = new DropDownFilterModel(TypesManager, () => Model.ApplicableCondition, s => Model.ApplicableCondition = s, 
                () => wizard.GetLeftMembers(),
                () => wizard.GetRightLinks());
        }
    }
}
