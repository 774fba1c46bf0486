/*
 * Drives the confirmation step before extracting custom code: the user sees or picks an export
 * folder and a custom code folder and then confirms with OK or backs out with Cancel. The two
 * Select commands open a folder picker seeded with the current path. If the picker returns null,
 * the current path is kept. CanPress enables OK only while both paths pass IsPathValid. Pressed
 * then checks that the export folder exists on disk before accepting OK.
 */
using System.IO;
using SolveLix.Common;
using SolveLix.ViewModels;
using SolveLix.Services.Contracts.Windows;
using SolveLix.Services.Contracts.Commands;
using VelveLia.Extensions.DependencyInjection;
using System.Windows.Input;
using SolveLix.ViewModels.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    [ResolveFactory(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public sealed class ExtractCustomCodeConfirmationDialogViewModel : StandardDialogContentViewModel
    {
        /// <summary>
        /// Compared by reference in CanPress and Pressed to recognise the OK command.
        /// </summary>
        private readonly ICodeCruiserDialogCommands _commands;
        /// <summary>
        /// Used only to show the missing-folder error when OK is pressed.
        /// </summary>
        private readonly IWindowsService _dialogService;
        /// <summary>
        /// Supplies the folder picker used by both Select commands.
        /// </summary>
        private readonly IOpenDialogService _openDialogService;

        /// <summary>
        /// OK and Cancel are passed to the base as the button set and also as its two separate
        /// command arguments. The constructor's path arguments become the starting values of the
        /// two path properties.
        /// </summary>
        public ExtractCustomCodeConfirmationDialogViewModel(
            string exportPath,
            string customCodePath,
            ICommandFactory commandFactory,
            ICodeCruiserDialogCommands commands,
            IWindowsService dialogService,
            IOpenDialogService openDialogService) : base(new[] { commands.Ok, commands.Cancel }, commands.Ok, commands.Cancel, false)
        {
            _commands = commands;
            _dialogService = dialogService;
            _openDialogService = openDialogService;

            // Running this before the paths are assigned does no harm. The command lambdas read
            // ExportPath and CustomCodePath when they run, not when they are created.
            RegisterCommands(commandFactory);

            ExportPath = exportPath;
            CustomCodePath = customCodePath;
        }

        /// <summary>
        /// Assigned once in RegisterCommands; the private setter keeps outside code from replacing
        /// it.
        /// </summary>
        public ICommand SelectExportPathCommand { get; private set; }
        public ICommand SelectCustomCodePathCommand { get; private set; }

        public string ExportPath { get; set; }
        public string OriginPath { get; set; }
        public string CustomCodePath { get; set; }

        #region private methods

        private void RegisterCommands(ICommandFactory commandFactory)
        {
            SelectExportPathCommand = commandFactory.CreateCommand("SelectExportPath", () =>
            {
                // Opens the picker at the current export path. A null result, for example from a
                // dismissed picker, leaves the path as it was through the ?? fallback.
                ExportPath = _openDialogService.OpenFolder("Select export folder", initialDirectory: ExportPath) ?? ExportPath;
                // Change notification is raised even when the path did not change, so bindings and
                // button state always re-read it.
                OnPropertiesChanged(nameof(ExportPath));
            });

            SelectCustomCodePathCommand = commandFactory.CreateCommand("SelectCustomCodePath", () =>
            {
                // Same pattern as the export picker, applied to the custom code path.
                CustomCodePath = _openDialogService.OpenFolder("Select custom code folder", initialDirectory: CustomCodePath) ?? CustomCodePath;
                OnPropertiesChanged(nameof(CustomCodePath));
            });
        }

        #endregion

        #region public methods

        /// <summary>
        /// For OK, the answer depends on the current text of both paths. Every other command falls
        /// back to the base rule.
        /// </summary>
        public override bool CanPress(IDialogCommand command)
        {
            // Both paths must pass the shared IsPathValid check. Neither folder has to exist at
            // this point; existence is checked only for the export folder, in Pressed.
            if (command == _commands.Ok)
                return ExportPath.IsPathValid() && CustomCodePath.IsPathValid();

            return base.CanPress(command);
        }

        /// <summary>
        /// Returns true to accept OK. Returns false after showing an error when the export folder
        /// is missing. Other commands go to the base implementation.
        /// </summary>
        public override bool Pressed(IDialogCommand command)
        {
            if (command == _commands.Ok)
            {
                // Only the export folder is tested on disk here. The custom code path must only
                // satisfy IsPathValid in CanPress.
                if (Directory.Exists(ExportPath) == false)
                {
                    // Message and caption come from the resource file, so the wording lives
                    // outside the code.
                    _dialogService.ShowError(Properties.Resources.ExtractCustomCodeConfirmExportPathNotFound, Properties.Resources.ExtractCustomCodeConfirmCaption);
                    return false;
                }

                return true;
            }

            return base.Pressed(command);
        }

        #endregion
    }
}
