using BusinessFramework.Contracts.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Actions
{
	/// <summary>
	/// Keyboard shortcut of a work action, stored in JSON by member name.
	/// </summary>
	[JsonGuiSettingsEnumTypeConverter]
	public enum ShortcutKey
	{
		None
	}
}
