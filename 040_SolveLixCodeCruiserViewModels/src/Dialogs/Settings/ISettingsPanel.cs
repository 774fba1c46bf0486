/*
 * A settings panel that loads its values and saves them back.
 */
namespace SolveLix.CodeCruiser.ViewModels.Dialogs.Settings
{
    public interface ISettingsPanel
    {
        void LoadPanelSettings();

        void SavePanelSettings();
    }
}
