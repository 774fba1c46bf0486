/*
 * Creates the create-wizard dialog from a set of dialog commands and a read-only collection of
 * IDataSource items that are passed in as primary entities.
 */
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.ViewModels.Data;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels
{
    public interface ICreateWizardDialogViewModelFactory
    {
        CreateWizardDialogViewModel Create(IDialogCommands commands, IReadOnlyCollection<IDataSource> primaryEntities);
    }
}
