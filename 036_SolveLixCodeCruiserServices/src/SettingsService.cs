/*
 * Routes each settings type to its own SettingsProvider backed by a PathStore. SettingsMetadata
 * lives under the user application data path and SignInMetadata under the local settings path.
 * Saves and resets then call RaiseSettingsChanged.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Services.Contracts.Environment;
using SolveLix.CodeCruiser.Services.Contracts.Settings;
using SettingsProviderNet;

namespace SolveLix.CodeCruiser.Services
{
	public sealed class SettingsService : SettingsServiceBase
	{
		/// <summary>
		/// Keyed by settings type; any type other than the two registered makes the indexer throw
		/// KeyNotFoundException.
		/// </summary>
		private readonly Dictionary<Type, SettingsProvider> _providers = new Dictionary<Type, SettingsProvider>();

		public SettingsService(IEnvironmentService environmentService)
		{
			_providers[typeof(SettingsMetadata)] = new SettingsProvider(new PathStore(environmentService.UserApplicationDataPath));
			_providers[typeof(SignInMetadata)] = new SettingsProvider(new PathStore(environmentService.UserLocalSettingsApplicationDataPath));

			base.Initialize();
		}

		public override void ResetToDefault<T>()
		{
			_providers[typeof(T)].ResetToDefaults<T>();
			RaiseSettingsChanged();
		}

		public override T GetSettingsData<T>()
		{
			return _providers[typeof(T)].GetSettings<T>();
		}

		public override void SaveSettings<T>(T settings)
		{
			// A null settings object is ignored and raises no change notification.
			if (settings == null) return;
			_providers[typeof(T)].SaveSettings(settings);
			RaiseSettingsChanged();
		}
	}
}
