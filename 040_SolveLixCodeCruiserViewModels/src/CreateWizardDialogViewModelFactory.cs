/*
 * Builds the create wizard dialog view model from the dialog commands and the collection of
 * primary data sources that the caller supplies.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class CreateWizardDialogViewModelFactory : ICreateWizardDialogViewModelFactory
{
    private readonly IServiceProvider _provider;

    public CreateWizardDialogViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// Both arguments go straight to the constructor as given, with no checks or copying done in
    /// this factory.
    /// </summary>
    CreateWizardDialogViewModel ICreateWizardDialogViewModelFactory.Create(IDialogCommands commands, IReadOnlyCollection<IDataSource> primaryEntities)
    {
        return new CreateWizardDialogViewModel(commands, primaryEntities);
    }
}
