/*
 * Wraps a WizardPagesGroup tree model in its view model and gives it the wizard-tab factory from
 * the service provider. Only the overload that takes a model is supported; the parameterless
 * Create throws NotSupportedException.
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
    internal sealed class WizardPagesGroupViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<WizardPagesGroupViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        WizardPagesGroupViewModel ITreeViewModelFactory<WizardPagesGroupViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        WizardPagesGroupViewModel ITreeViewModelFactory<WizardPagesGroupViewModel>.Create(ITreeItemModel model)
        {
            // The cast runs first, so a wrong model type throws InvalidCastException.
            // IWizardTabViewModelFactory is then resolved on each call, and GetRequiredService
            // throws InvalidOperationException if it is missing.
            return new WizardPagesGroupViewModel((WizardPagesGroup)model, _provider.GetRequiredService<IWizardTabViewModelFactory>());
        }
    }
}
