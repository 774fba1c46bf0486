/*
 * Creates the generate-wizard dialog from dialog commands and a read-only collection of
 * IDataSource primary entities, the same inputs the create-wizard dialog factory takes.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface IGenerateWizardDialogViewModelFactory
    {
        GenerateWizardDialogViewModel Create(IDialogCommands commands, IReadOnlyCollection<IDataSource> primaryEntities);
    }
}
