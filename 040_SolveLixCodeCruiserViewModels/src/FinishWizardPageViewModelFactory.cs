/*
 * Wraps a FinishWizardPage tree model in its view model, handing it the wizard page editors
 * factory resolved from the provider.
 */
using System;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class FinishWizardPageViewModelFactory : ITreeViewModelFactory<FinishWizardPageViewModel>
    {
        private readonly IServiceProvider _provider;

        public FinishWizardPageViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }
        
#region Actions

        FinishWizardPageViewModel ITreeViewModelFactory<FinishWizardPageViewModel>.Create()
        {
            // This overload always throws NotSupportedException, because a finish page view model
            // is built only from its model.
            throw new NotSupportedException();
        }

        FinishWizardPageViewModel ITreeViewModelFactory<FinishWizardPageViewModel>.Create(ITreeItemModel model)
        {
            // The cast comes first, so a model that is not a FinishWizardPage throws
            // InvalidCastException before the editors factory is resolved.
            return new FinishWizardPageViewModel((FinishWizardPage)model,
                _provider.GetRequiredService<IWizardPageEditorsViewModelFactory>());
        }
#endregion
    }
