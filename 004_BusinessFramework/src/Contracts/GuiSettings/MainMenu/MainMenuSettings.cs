namespace BusinessFramework.Contracts.GuiSettings.MainMenu;

/// <summary>
/// Settings of the application's main menu.
/// </summary>
public sealed class MainMenuSettings
{
}
