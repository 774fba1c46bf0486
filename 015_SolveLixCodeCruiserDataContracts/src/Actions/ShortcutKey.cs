namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    /// <summary>
    /// Keyboard shortcut of an action; the export writes the member name into the generated GUI
    /// settings, so the names follow BusinessFramework.Contracts.GuiSettings.Actions.ShortcutKey.
    /// </summary>
    public enum ShortcutKey
    {
        None
    }
}
