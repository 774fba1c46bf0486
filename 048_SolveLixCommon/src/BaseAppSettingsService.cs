using System.Configuration;

namespace SolveLix.Common
{
    /// <summary>
    /// Provides access to application settings using a concise APi.
	/// </summary>
    public abstract class BaseAppSettingsService
    {
        /// <summary>
		/// Gets the value of the application setting using the specified key.
		/// </summary>
        /// <param name="key">The key of the application setting.</param>
		/// <returns>The value of the application setting if it was found; otherwise null.</returns>
        protected string GetValue(string key)
        {
			return ConfigurationManager.AppSettings[key];
		}

        /// <summary>
		/// Gets the Boolean value of the application setting using the specified key.
		/// </summary>
        /// <param name="key">The key of the application setting.</param>
		/// <returns>The value of the application setting if it was found; otherwise false.</returns>
        protected bool GetBoolValue(string key)
		{
            // A missing key, or text other than "true" or "false" in any letter case (such as "1"
            // or "yes"), yields false rather than throwing.
            return bool.TryParse(this.GetValue(key), out bool result) && result;
        }
    }
}
