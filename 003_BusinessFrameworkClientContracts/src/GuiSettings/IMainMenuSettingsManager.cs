using BusinessFramework.Contracts.GuiSettings.MainMenu;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.GuiSettings
{
    /// <summary>
    /// Менеджер настроек главного меню.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IMainMenuSettingsManager
    {
        /// <summary>
        /// Загружает настройки главного меню.
        /// </summary>
        /// <returns>Настройки главного меню.</returns>
        MainMenuSettings GetSettings();
    }
}
