/*
 * Exposes a window's size, position and state for binding. Values are read and written straight
 * through to the common settings without caching, and no change notifications are raised.
 */
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using System;
using System.Windows;

namespace SolveLix.CodeCruiser.ViewModels.Common {
	public sealed class WindowPositionViewModel {
		public WindowPositionViewModel(ISettingsService settingsService) {
			SettingsService = settingsService;
		}

		private ISettingsService SettingsService {
			get; set;
		}

		public Double Height {
			get { return SettingsService.Common.Height; }
			set {
				// Writes are skipped when the new value is within 0.01 of the stored one. For
				// example, stored 600.004 and new 600.0 differ by 0.004, so the settings are left
				// untouched. Width, Left and Top use the same rule.
				if (Math.Abs(Height - value) < 0.01)
					return;
				SettingsService.Common.Height = value;
			}
		}

		public Double Width {
			get { return SettingsService.Common.Width; }
			set {
				if (Math.Abs(Width - value) < 0.01)
					return;
				SettingsService.Common.Width = value;
			}
		}

		public Double Left {
			get { return SettingsService.Common.Left; }
			set {
				if (Math.Abs(Left - value) < 0.01)
					return;
				SettingsService.Common.Left = value;
			}
		}

		public Double Top {
			get { return SettingsService.Common.Top; }
			set {
				if (Math.Abs(Top - value) < 0.01)
					return;
				SettingsService.Common.Top = value;
			}
		}

		public WindowState WindowState {
			get { return SettingsService.Common.WindowState; }
			set {
				if (WindowState == value)
					return;
				SettingsService.Common.WindowState = value;
			}
		}
	}
}
