/*
 * Holds the choices for an empty wizard: the primary entity, picked from the offered list, and two
 * flags for welcome and finish pages. Nothing here builds the wizard; the values are only held and
 * raised as changed for binding.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// Settings of an empty wizard: its primary entity (the first one offered) and whether welcome
    /// and finish pages are added.
    /// </summary>
    public class CreateWizardDialogViewModel : StandardDialogContentViewModel
    {
        private IDataSource _primaryEntity;
        /// <summary>
        /// Both pages are on by default.
        /// </summary>
        private bool _generateWelcomePage = true;
        private bool _generateFinishPage = true;

        public CreateWizardDialogViewModel(IDialogCommands commands, IReadOnlyCollection<IDataSource> primaryEntities)
            : base(commands, DialogButtons.OkCancel)
        {
            PrimaryEntities = primaryEntities;
            // The first entity offered is preselected; with an empty list this is null, so OK can
            // return with no entity chosen.
            _primaryEntity = primaryEntities.FirstOrDefault();
        }

        public IReadOnlyCollection<IDataSource> PrimaryEntities { get; }

        public IDataSource PrimaryEntity
        {
            get => _primaryEntity;
            set { _primaryEntity = value; OnPropertyChanged(nameof(PrimaryEntity)); }
        }

        public bool GenerateWelcomePage
        {
            get => _generateWelcomePage;
            set { _generateWelcomePage = value; OnPropertyChanged(nameof(GenerateWelcomePage)); }
        }

        public bool GenerateFinishPage
        {
            get => _generateFinishPage;
            set { _generateFinishPage = value; OnPropertyChanged(nameof(GenerateFinishPage)); }
        }
    }
}
