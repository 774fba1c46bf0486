/*
 * Backs the update check dialog in three modes, chosen from the update info and the mandatory
 * flag: no info or up to date, an optional update, and a mandatory update. Static helpers pick the
 * button set, the default command and the cancel command inside the base constructor call, before
 * the body runs, so they read the arguments instead of properties. The display properties turn the
 * same info into a message and version strings. Pressed opens the change log address through the
 * shell and leaves every other command to the base class.
 */
using System.Collections.Generic;
using System.Diagnostics;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;
using SolveLix.ViewModels.Dialogs;

namespace SolveLix.CodeCruiser.ViewModels.Dialogs
{
    public sealed class UpdateNotificationDialogViewModel: StandardDialogContentViewModel
    {
        private readonly IDialogCommand _showChangeLogCommand;
        private IUpdateInfo? UpdateInfo { get; }

        private IConfigurationService ConfigurationService { get; }

        private bool Mandatory { get; }

        public UpdateNotificationDialogViewModel(IUpdateInfo? updateInfo, ICodeCruiserDialogCommands commands, IConfigurationService configurationService, bool mandatory)
            : base(ResolveCommands(updateInfo, commands, mandatory), ResolveDefaultCommand(updateInfo, commands, mandatory), ResolveCancelCommand(updateInfo, commands, mandatory))
        {
            UpdateInfo = updateInfo;
            ConfigurationService = configurationService;
            Mandatory = mandatory;
            _showChangeLogCommand = commands.ShowChangeLog;
        }

        private static IReadOnlyCollection<IDialogCommand> ResolveCommands(IUpdateInfo? updateInfo, ICodeCruiserDialogCommands commands, bool mandatory)
        {
            // Example: null info or info reporting up to date gives only Ok. An optional update
            // gives change log, remind later and download. A mandatory one drops remind later.
            if (updateInfo == null || updateInfo.IsUpToDate())
            {
                return new[] { commands.Ok };
            }

            if (!mandatory)
            {
                return new[] { commands.ShowChangeLog, commands.RemindLater, commands.DownloadLatestVersion };
            }

            return new[] { commands.ShowChangeLog, commands.DownloadLatestVersion };
        }

        private static IDialogCommand ResolveDefaultCommand(IUpdateInfo? updateInfo, ICodeCruiserDialogCommands commands, bool mandatory)
        {
            if (updateInfo == null || updateInfo.IsUpToDate())
            {
                return commands.Ok;
            }

            return commands.DownloadLatestVersion;
        }

        private static IDialogCommand ResolveCancelCommand(IUpdateInfo? updateInfo, ICodeCruiserDialogCommands commands, bool mandatory)
        {
            if (updateInfo == null || updateInfo.IsUpToDate())
            {
                return commands.Ok;
            }

            // With a mandatory update, cancelling maps to the download command, so the cancel path
            // never reaches remind later. Optional updates cancel to remind later.
            return mandatory ? commands.DownloadLatestVersion : commands.RemindLater;
        }

        public string Message => UpToDate ? "Code Cruiser is up to date" : Mandatory ? "A mandatory update is required before you can continue using Code Cruiser." : "Update available";

        /// <summary>
        /// With no update info the version part is empty, so a beta build shows only " (BETA)".
        /// </summary>
        public string CurrentVersion => $"{UpdateInfo?.CurrentVersion}{(ConfigurationService.IsBeta ? " (BETA)" : string.Empty)}";

        public string LatestVersion => $"{UpdateInfo?.UpdateVersion}{(ConfigurationService.IsBeta ? " (BETA)" : string.Empty)}";

        public string? LastUpdated => UpdateInfo?.LastUpdated.ToString("F");

        public string? LatestUri => UpdateInfo?.UpdateUri.ToString();

        /// <summary>
        /// Missing info counts as up to date, which matches the Ok-only button set and the
        /// up-to-date message.
        /// </summary>
        public bool UpToDate => UpdateInfo?.IsUpToDate() ?? true;

        public override bool Pressed(IDialogCommand command)
        {
            var changeLog = UpdateInfo?.ChangeLog?.ToString();
            // The command is compared by reference. If the change log address is null, the press
            // falls through to the base class and nothing is launched.
            if (ReferenceEquals(command, _showChangeLogCommand) && changeLog != null)
            {
                Process.Start(new ProcessStartInfo(changeLog) { UseShellExecute = true });
                return false;
            }

            return base.Pressed(command);
        }
    }
}
