/*
 * Creates the settings dialog view model with dialog commands, the settings service and the full
 * set of ISettingsPanel registrations, all resolved from the container on each call.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels
{
    internal sealed class SettingsViewModelFactory : ISettingsViewModelFactory
    {
        private readonly IServiceProvider _provider;

        public SettingsViewModelFactory(IServiceProvider provider)
        {
            _provider = provider;
        }

        Dialogs.Settings.SettingsViewModel ISettingsViewModelFactory.Create()
        {
            // Asking for IEnumerable of ISettingsPanel returns every registered panel. With the
            // default Microsoft container it returns an empty sequence rather than throwing when
            // no panel is registered.
            return new Dialogs.Settings.SettingsViewModel(_provider.GetRequiredService<Contracts.Dialogs.ICodeCruiserDialogCommands>(), _provider.GetRequiredService<SolveLix.CodeCruiser.Services.Contracts.Settings.ISettingsService>(), _provider.GetRequiredService<IEnumerable<Dialogs.Settings.ISettingsPanel>>());
        }
    }
}
