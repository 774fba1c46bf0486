/*
 * Fetches the main menu settings from the server with one GET to the root address of a controller
 * client that is created once in the constructor.
 */
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.GuiSettings;
using BusinessFramework.Contracts.GuiSettings.MainMenu;

namespace BusinessFramework.Client.Common.GuiSettings
{
	/// <summary>
	/// Reads the main menu settings from the server's "MainMenuSettings" controller.
	/// </summary>
	public sealed class MainMenuSettingsManager : IMainMenuSettingsManager
	{
		private readonly IControllerClient _client;

		public MainMenuSettingsManager(IControllerClientFactory clientFactory)
		{
			_client = clientFactory.Create("MainMenuSettings");
		}

		public MainMenuSettings GetSettings()
		{
			// Each call goes to the server, and no result is cached.
			return _client.HttpGet<MainMenuSettings>(_client.RequestUri());
		}
	}
}
