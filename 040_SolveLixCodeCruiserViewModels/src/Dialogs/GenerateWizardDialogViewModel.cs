using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PropertyControlsGenerator;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    /// <summary>
    /// As the empty wizard dialog, plus the settings the wizard generator fills the pages with.
    /// </summary>
    public sealed class GenerateWizardDialogViewModel : CreateWizardDialogViewModel
    {
        public GenerateWizardDialogViewModel(IDialogCommands commands, IReadOnlyCollection<IDataSource> primaryEntities)
            : base(commands, primaryEntities)
        {
        }

        public PropertyControlGenerationSettings Settings { get; } = PropertyControlGenerationSettings.Default;
    }
}
