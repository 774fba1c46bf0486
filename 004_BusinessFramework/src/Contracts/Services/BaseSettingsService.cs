/*
 * Base for settings services that read app settings by key.
 */
using System.Configuration;

namespace BusinessFramework.Contracts.Services
{
	public abstract class BaseSettingsService
	{
		protected string GetValue(string key)
		{
			return ConfigurationManager.AppSettings[key];
		}

		protected bool GetBoolValue(string key)
		{
			// A missing or unparseable value yields false, as does "False".
			return bool.TryParse(GetValue(key), out bool result) && result;
		}
	}
}
