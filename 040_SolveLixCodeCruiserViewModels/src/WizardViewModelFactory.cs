/*
 * Wraps a wizard model in its view model and gives it the wizard-tab factory from the service
 * provider. Only the overload that takes a model is supported; the parameterless Create throws
 * NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WizardViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<WizardViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        WizardViewModel ITreeViewModelFactory<WizardViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        WizardViewModel ITreeViewModelFactory<WizardViewModel>.Create(ITreeItemModel model)
        {
            // The qualified name resolves to SolveLix.CodeCruiser.Data.Wizards.Wizard. The cast
            // runs before the lookup, so a wrong model type throws InvalidCastException, and a
            // missing IWizardTabViewModelFactory registration throws InvalidOperationException.
            return new WizardViewModel((CodeCruiser.Data.Wizards.Wizard)model, _provider.GetRequiredService<IWizardTabViewModelFactory>());
        }
    }
}
