/*
 * Creates the parameters tab for a wizard, bound to the given WizardViewModel parent. Its solution
 * service, tree view model factory, command factory, window service and exception logging service
 * are resolved from the provider.
 */
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class ParametersWizardTabViewModelFactory : IParametersWizardTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public ParametersWizardTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// The solution service is resolved ahead of the tree view model factory to match the
        /// constructor's parameter order; each call returns a new tab, and an unregistered service
        /// makes GetRequiredService throw InvalidOperationException.
        /// </summary>
        ParametersWizardTabViewModel IParametersWizardTabViewModelFactory.Create(WizardViewModel parent)
        {
            return new ParametersWizardTabViewModel(parent,
                                                    _provider.GetRequiredService<ISolutionService>(),
                                                    _provider.GetRequiredService<ITreeViewModelFactory>(),
                                                    _provider.GetRequiredService<ICommandFactory>(),
                                                    _provider.GetRequiredService<IWindowsService>(),
                                                    _provider.GetRequiredService<IExceptionLogService>());

        }
    }
}
