/*
 * Wraps a WizardParameter tree model in a new WizardParameterViewModel without resolving any
 * services. Only the overload that takes a model is supported.
 */
using System;

using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.Data.Contracts;
using SolveLix.ViewModels.TreeView;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class WizardParameterViewModelFactory(IServiceProvider provider) : ITreeViewModelFactory<WizardParameterViewModel>
    {
        private readonly IServiceProvider _provider = provider;

        WizardParameterViewModel ITreeViewModelFactory<WizardParameterViewModel>.Create()
        {
            throw new NotSupportedException();
        }

        WizardParameterViewModel ITreeViewModelFactory<WizardParameterViewModel>.Create(ITreeItemModel model)
        {
            // A model of any type other than WizardParameter fails the cast with
            // InvalidCastException.
            return new WizardParameterViewModel((WizardParameter)model);
        }
    }
}
