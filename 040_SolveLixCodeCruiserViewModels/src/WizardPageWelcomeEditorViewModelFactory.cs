/*
 * Returns a new WizardPageWelcomeEditorViewModel on each call. It takes no arguments and resolves
 * no services.
 */
using System;

using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WizardPageWelcomeEditorViewModelFactory(IServiceProvider provider) : IWizardPageWelcomeEditorViewModelFactory
    {
        private readonly IServiceProvider _provider = provider;

        WizardPageWelcomeEditorViewModel IWizardPageWelcomeEditorViewModelFactory.Create()
        {
            return new WizardPageWelcomeEditorViewModel();
        }
    }
}
