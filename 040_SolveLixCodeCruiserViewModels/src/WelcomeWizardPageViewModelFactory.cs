/*
 * Wraps a welcome wizard page model in its view model and supplies the page-editors factory from
 * the service provider. Only the overload that takes a model is supported; the parameterless
 * Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WelcomeWizardPageViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<WelcomeWizardPageViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        WelcomeWizardPageViewModel ITreeViewModelFactory<WelcomeWizardPageViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        WelcomeWizardPageViewModel ITreeViewModelFactory<WelcomeWizardPageViewModel>.Create(ITreeItemModel model)
        {
            // The qualified name resolves to SolveLix.CodeCruiser.Data.Wizards.WelcomeWizardPage
            // through the enclosing SolveLix namespace. The cast runs before the lookup, so a
            // wrong model type throws InvalidCastException first.
            return new WelcomeWizardPageViewModel((CodeCruiser.Data.Wizards.WelcomeWizardPage)model, _provider.GetRequiredService<IWizardPageEditorsViewModelFactory>());
        }
    }
}
