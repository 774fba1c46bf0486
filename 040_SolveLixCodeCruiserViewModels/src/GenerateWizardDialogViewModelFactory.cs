/*
 * Builds the generate-wizard dialog view model from caller-supplied dialog commands and a
 * read-only collection of primary data sources, resolving no services.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Services.Validation;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class GenerateWizardDialogViewModelFactory : IGenerateWizardDialogViewModelFactory
    {
        private readonly IServiceProvider _provider;
        
        public GenerateWizardDialogViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        GenerateWizardDialogViewModel IGenerateWizardDialogViewModelFactory.Create(IDialogCommands commands,
            IReadOnlyCollection<SolveLix.CodeCruiser.Data.Contracts.Screens.IDataSource> primaryEntities)
        {
            // Neither argument is checked for null here; both go to the constructor as given. The
            // IDataSource type is written fully qualified, naming the one in the Screens contracts
            // namespace.
            return new GenerateWizardDialogViewModel(commands, primaryEntities);
        }
    }
