/*
 * Creates the dialog view model for wizard action defaults. The caller supplies the data type
 * manager, the wizard and the inputs; only the dialog commands come from the service provider, and
 * each call returns a new instance.
 */
using System;
using System.Collections.Generic;

using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Dialogs;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Services.Contracts.Windows;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WizardActionDefaultsDialogViewModelFactory(IServiceProvider provider) : IWizardActionDefaultsDialogViewModelFactory
    {
        private readonly IServiceProvider _provider = provider;

        WizardActionDefaultsDialogViewModel IWizardActionDefaultsDialogViewModelFactory.Create(IDataTypeManager typesManager, IWizard wizard, IEnumerable<IInput> inputs)
        {
            // The three caller arguments are passed on unchanged and in order. IDialogCommands is
            // resolved on each call, and GetRequiredService throws InvalidOperationException if it
            // is not registered.
            return new WizardActionDefaultsDialogViewModel(
                typesManager,
                wizard,
                inputs,
                _provider.GetRequiredService<IDialogCommands>());
        }
    }
}
