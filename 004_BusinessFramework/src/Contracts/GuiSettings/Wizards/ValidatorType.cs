/*
 * Validation rule kind for wizard input; None is 0, and the rest count up from 1.
 */
using BusinessFramework.Contracts.Serialization;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Wizards
{
	[JsonGuiSettingsEnumTypeConverter]
	public enum ValidatorType
	{
		None = 0,
		Required,
		RegEx,
		Unique
	}
}
