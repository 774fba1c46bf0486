/*
 * Contract for retrieving the screen settings object.
 */
using BusinessFramework.Contracts.GuiSettings.Screens;

namespace BusinessFramework.Client.Contracts.GuiSettings
{
    public interface IScreenSettingsManager
    {
        Screen GetSettings();
    }
}
