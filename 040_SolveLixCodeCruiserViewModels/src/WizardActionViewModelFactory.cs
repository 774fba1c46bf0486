/*
 * Wraps a WizardAction tree model in a new WizardActionViewModel. Only the overload that takes a
 * model is supported; the parameterless Create throws NotSupportedException.
 */
using System;

using SolveLix.CodeCruiser.Data.Actions;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WizardActionViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<WizardActionViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        WizardActionViewModel ITreeViewModelFactory<WizardActionViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        WizardActionViewModel ITreeViewModelFactory<WizardActionViewModel>.Create(ITreeItemModel model)
        {
            // A model of any type other than WizardAction throws InvalidCastException; no services
            // are resolved.
            return new WizardActionViewModel((WizardAction)model);
        }
    }
}
