/*
 * Creates the default values tab of a wizard, passing the parent wizard view model and an inputs
 * view model factory from the service provider.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards.Tabs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels;

internal sealed class DefaultValuesWizardTabViewModelFactory : IDefaultValuesWizardTabViewModelFactory
{
    private readonly IServiceProvider _provider;

    public DefaultValuesWizardTabViewModelFactory(IServiceProvider provider)
    {
        _provider = provider;
    }

    /// <summary>
    /// The parent is forwarded as given; GetRequiredService throws InvalidOperationException when
    /// no IInputsViewModelFactory is registered.
    /// </summary>
    DefaultValuesWizardTabViewModel IDefaultValuesWizardTabViewModelFactory.Create(WizardViewModel parent)
    {
        return new DefaultValuesWizardTabViewModel(parent,
                                                   _provider.GetRequiredService<IInputsViewModelFactory>());
    }
}
