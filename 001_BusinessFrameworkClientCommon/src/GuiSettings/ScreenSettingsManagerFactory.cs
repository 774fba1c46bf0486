/*
 * Builds screen-settings readers. Each GetManager call creates a new controller client for the
 * given controller name and wraps it in a private manager. That manager's GetSettings sends one
 * GET to the client's root address and returns the Screen it reads.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.GuiSettings;
using BusinessFramework.Contracts.GuiSettings.Screens;

namespace BusinessFramework.Client.Common.GuiSettings
{
	/// <summary>
	/// Gives a manager that reads a screen's settings from the named server controller.
	/// </summary>
	public sealed class ScreenSettingsManagerFactory : IScreenSettingsManagerFactory
	{
		private readonly IControllerClientFactory _clientFactory;

		public ScreenSettingsManagerFactory(IControllerClientFactory clientFactory)
		{
			_clientFactory = clientFactory;
		}

		public IScreenSettingsManager GetManager(string screenSettingsControllerName)
		{
			// Managers are not cached, so two calls with the same name give two separate clients.
			return new ScreenSettingsManager(_clientFactory.Create(screenSettingsControllerName));
		}

		private sealed class ScreenSettingsManager : IScreenSettingsManager
		{
			private readonly IControllerClient _client;

			public ScreenSettingsManager(IControllerClient client)
			{
				_client = client;
			}

			public Screen GetSettings()
			{
				return _client.HttpGet<Screen>(_client.RequestUri());
			}
		}
	}
}
