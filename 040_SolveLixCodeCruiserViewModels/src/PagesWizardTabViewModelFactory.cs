/*
 * Creates the pages tab of a wizard under a given parent tree view model. It supplies the tree
 * view model factory, command factory, window service, exception logging service and add-children
 * service from the provider. Each call yields a new tab tied to the parent passed in.
 */
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.CodeCruiser.ViewModels.Services.Localization;
using SolveLix.Services.Contracts.Commands;
using SolveLix.Services.Contracts.ExceptionJournal;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Services;
using SolveLix.ViewModels.TreeView;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class PagesWizardTabViewModelFactory : IPagesWizardTabViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public PagesWizardTabViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        /// <summary>
        /// The parent goes first and is passed as given; the five services are resolved at call
        /// time, so their registered lifetimes decide whether tabs share instances.
        /// </summary>
        PagesWizardTabViewModel IPagesWizardTabViewModelFactory.Create(BaseTreeViewModel parent)
        {
            return new PagesWizardTabViewModel(parent,
                                               _provider.GetRequiredService<ITreeViewModelFactory>(),
                                               _provider.GetRequiredService<ICommandFactory>(),
                                               _provider.GetRequiredService<IWindowsService>(),
                                               _provider.GetRequiredService<IExceptionLogService>(),
                                               _provider.GetRequiredService<IAddChildrenService>());

        }
    }
}
