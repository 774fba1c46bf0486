/*
 * Returns a new WizardPageFinishEditorViewModel on each call. It takes no arguments and resolves
 * no services.
 */
using System;

using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WizardPageFinishEditorViewModelFactory(IServiceProvider provider) : IWizardPageFinishEditorViewModelFactory
    {
        private readonly IServiceProvider _provider = provider;

        WizardPageFinishEditorViewModel IWizardPageFinishEditorViewModelFactory.Create()
        {
            return new WizardPageFinishEditorViewModel();
        }
    }
}
