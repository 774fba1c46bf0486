/*
 * Shows the update notification dialog and acts on the user's answer. A mandatory update always
 * ends the application, installing first when the user confirms. An optional update installs on OK
 * and shuts down only after a successful install; on Cancel, it records that version to skip for a
 * day in the common update settings.
 */
using System;
using SolveLix.CodeCruiser.Services.Contracts.Configuration;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SolveLix.CodeCruiser.ViewModels.Contracts.Dialogs;
using SolveLix.CodeCruiser.ViewModels.Dialogs;
using SolveLix.Services.Contracts;
using SolveLix.Services.Contracts.Windows;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Update
{
	public class CheckForUpdatesDialogService : ICheckForUpdatesDialogService
	{
		private readonly IWindowsService _windowsService;
		private readonly ICodeCruiserDialogCommands _commands;
		private readonly ISettingsService _settingsService;
		private readonly IConfigurationService _configurationService;
		private readonly IAppUpdateInstallerService _appUpdateInstallerService;

		public CheckForUpdatesDialogService(
			IWindowsService windowsService,
			ICodeCruiserDialogCommands commands,
			ISettingsService settingsService,
			IConfigurationService configurationService,
			IAppUpdateInstallerService appUpdateInstallerService
			)
		{
			_windowsService = windowsService;
			_commands = commands;
			_settingsService = settingsService;
			_configurationService = configurationService;
			_appUpdateInstallerService = appUpdateInstallerService;
		}

		public void Show(IUpdateInfo updateInfo, bool mandatory = false)
		{
			var vm = new UpdateNotificationDialogViewModel(updateInfo, _commands, _configurationService, mandatory);

			var dialogResult = _windowsService.ShowDialog(vm);

			if (mandatory)
			{
				// Mandatory dialog:
				// user can cancel, OR update
				// cancel means quit

				if (!updateInfo.IsUpToDate() && dialogResult == DialogResult.OK)
				{
					_appUpdateInstallerService.TryDownloadAndInstall(updateInfo, null);
				}

				System.Windows.Application.Current.Shutdown(-1);
				return;
			}

			switch (dialogResult)
			{
				case DialogResult.OK:
					var wasInstalled = _appUpdateInstallerService.TryDownloadAndInstall(updateInfo, null);

					if (wasInstalled)
					{
						System.Windows.Application.Current.Shutdown(0);
					}
					
					break;

				case DialogResult.Cancel:

					// Cancel records the offered version and a deadline one day ahead, so 09:00
					// becomes 09:00 the next day. Any other dialog result changes nothing.
					_settingsService.Common.Update.Skip = updateInfo.UpdateVersion;
					_settingsService.Common.Update.SkipUntil = DateTime.Now + TimeSpan.FromDays(1);

					break;
			}
		}
	}
}
