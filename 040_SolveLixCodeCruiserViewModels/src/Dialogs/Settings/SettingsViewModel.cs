/*
 * Drives the settings dialog as a set of independent panels. The view model loads every panel's
 * stored values once when it is created. It writes every panel back when Ok or the Apply command
 * instance is pressed, and Cancel writes nothing. SettingsListExtension supplies the loops that
 * call each panel's load or save method in sequence order. The base class decides what each press
 * returns.
 */
using System;
using VelveLia.Extensions.DependencyInjection;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using System.Collections.Generic;
using System.Linq;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings
{
    internal static class SettingsListExtension
    {
        public static void SaveSettings(this IEnumerable<ISettingsPanel> list)
        {
            if (list == null) throw new NullReferenceException("SettingsListExtension.SaveSettingsPanel list");

            foreach (var panel in list)
            {
                panel.SavePanelSettings();
            }
        }

        public static void LoadSettings(this IEnumerable<ISettingsPanel> list)
        {
            if (list == null) throw new NullReferenceException("SettingsListExtension.SaveSettingsPanel list");

            foreach (var panel in list)
            {
                panel.LoadPanelSettings();
            }
        }
    }

    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class SettingsViewModel: StandardDialogContentViewModel
    {
        private readonly ICodeCruiserDialogCommands _commands;

        public SettingsViewModel(ICodeCruiserDialogCommands commands, ISettingsService settingsService, IEnumerable<ISettingsPanel> panels)
            :base(new IDialogCommand[] { commands.Ok, commands.Apply, commands.Cancel }, commands.Ok, commands.Cancel, false)
        {
            _commands = commands;
            // Copied to an array so the injected sequence is enumerated only once, and the same
            // panel instances are loaded now, saved later and exposed to the view.
            Panels = panels.ToArray();

            SettingsService = settingsService;

            Panels.LoadSettings();
        }

        private ISettingsService SettingsService { get; }

        public ISettingsPanel[] Panels { get; }

        private void SaveSettings()
        {
            Panels.SaveSettings();
        }

        public override bool Pressed(IDialogCommand command)
        {
            switch (command.Result)
            {
                case DialogResult.Ok:
                    SaveSettings();
                    break;
                case DialogResult.Apply:
                    // Saving needs the exact Apply instance from the command set, not just an
                    // Apply result. Any other command that reports Apply reaches the base handler
                    // without saving.
                    if (command == _commands.Apply) SaveSettings();
                    break;
            }

            // Reached after every branch, including Ok after its save, so the base class supplies
            // the return value for every command.
            return base.Pressed(command);
        }
    }
}
