/*
 * Applies a required update at startup behind a small progress window and tells the caller whether
 * startup may go on. It returns true when no update is needed, nothing was installed, or the
 * install failed. It returns false once an install succeeded and shutdown was requested.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using SolveLix.Common;
using SolveLix.Services.Contracts;

namespace SolveLix.CodeCruiser.Windows.v2.Dialogs.Update
{
	public sealed class MandatoryUpdateService : IMandatoryUpdateService
	{
		private IAppUpdateInstallerService _updateInstaller;

		public MandatoryUpdateService(IAppUpdateInstallerService _installer)
		{
			_updateInstaller = _installer;
		}

		public bool TryApply(IUpdateInfo updateInfo)
		{
			if (!updateInfo.IsUpdateRequired())
			{
				StartupTrace.Write($"Mandatory update not required: current={updateInfo.CurrentVersion}, remote={updateInfo.UpdateVersion}");
				return true;
			}

			var window = CreateProgressWindow(updateInfo);
			// The cast relies on CreateProgressWindow setting a TextBlock as the window's content.
			var statusText = (TextBlock)window.Content;

			window.Show();

			try
			{
				var wasInstalled = _updateInstaller.TryDownloadAndInstall(updateInfo, status =>
					{
						// Status text is set through the dispatcher's Invoke, so the TextBlock is
						// only touched on its own thread, whichever thread reports progress.
						Application.Current.Dispatcher.Invoke(() => statusText.Text = status);
					});

				if (!wasInstalled)
				{
					window.Close();
					return true; // нет обновления → продолжаем запуск
				}
			}
			catch (Exception ex)
			{
				// A failed install is shown to the user and logged, but it does not stop startup.
				window.Close();

				MessageBox.Show(
					"Code Cruiser failed to update:\n\n" + ex.Message,
					"Code Cruiser",
					MessageBoxButton.OK,
					MessageBoxImage.Error
				);
				StartupTrace.Write("Mandatory update failed: " + ex);
				return true;
			}

			window.Close();

			Application.Current.Shutdown(0);
			return false; // больше не продолжаем запуск
		}

		private static Window CreateProgressWindow(IUpdateInfo updateInfo)
		{
			return new Window
			{
				Title = "Code Cruiser",
				Width = 460,
				Height = 140,
				WindowStartupLocation = WindowStartupLocation.CenterScreen,
				ResizeMode = ResizeMode.NoResize,
				WindowStyle = WindowStyle.SingleBorderWindow,
				Content = new TextBlock
				{
					Margin = new Thickness(20),
					TextWrapping = TextWrapping.Wrap,
					FontSize = 14,
					Text = $"Preparing update to version {updateInfo.UpdateVersion}..."
				}
			};
		}
	}
}
