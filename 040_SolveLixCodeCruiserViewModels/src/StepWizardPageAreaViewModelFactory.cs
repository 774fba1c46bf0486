/*
 * Creates the area view model that sits under a step wizard page view model. Each call gets its
 * six collaborators from the service provider and returns a new instance. Nothing is cached, so
 * each service follows its registered lifetime.
 */
using System;

using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.PageEditors;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.CodeCruiser.ViewModels.Services;
using SolveLix.Data.Contracts;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.TreeView;

using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class StepWizardPageAreaViewModelFactory(IServiceProvider provider) : IStepWizardPageAreaViewModelFactory
    {
        /// <summary>
        /// The collaborators are looked up in this container when Create runs, not when the factory
        /// is built, so they only need to be registered by the time of the first call.
        /// </summary>
        private readonly IServiceProvider _provider = provider;

        StepWizardPageAreaViewModel IStepWizardPageAreaViewModelFactory.Create(StepWizardPageViewModel parent)
        {
            // The parent is passed on as given. The arguments must stay in the constructor's
            // order, and GetRequiredService throws InvalidOperationException if any of the six
            // services is not registered.
            return new StepWizardPageAreaViewModel(
                parent,
                _provider.GetRequiredService<ITreeViewModelFactory>(),
                _provider.GetRequiredService<ICommandFactory>(),
                _provider.GetRequiredService<IWindowsService>(),
                _provider.GetRequiredService<IExceptionLogService>(),
                _provider.GetRequiredService<IControlSetHolder>(),
                _provider.GetRequiredService<IControlPropertiesService>());
        }
    }
}
