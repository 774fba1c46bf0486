/*
 * Wraps a StepWizardPage tree model in its view model and hands it the page-editors factory from
 * the service provider. Only the overload that takes a model is supported; the parameterless
 * Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class StepWizardPageViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<StepWizardPageViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        StepWizardPageViewModel ITreeViewModelFactory<StepWizardPageViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        StepWizardPageViewModel ITreeViewModelFactory<StepWizardPageViewModel>.Create(ITreeItemModel model)
        {
            // Arguments are evaluated left to right, so the cast runs first. A model that is not a
            // StepWizardPage throws InvalidCastException before any lookup. A missing
            // IWizardPageEditorsViewModelFactory registration then throws
            // InvalidOperationException.
            return new StepWizardPageViewModel((StepWizardPage)model, _provider.GetRequiredService<IWizardPageEditorsViewModelFactory>());
        }
    }
}
