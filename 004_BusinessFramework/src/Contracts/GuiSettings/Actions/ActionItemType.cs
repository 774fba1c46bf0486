/*
 * Kinds of work action items and a flags set of where they appear, both written to JSON by name.
 */
using BusinessFramework.Contracts.Serialization;
using System;
using System.Text.Json.Serialization;

namespace BusinessFramework.Contracts.GuiSettings.Actions
{
	[JsonGuiSettingsEnumTypeConverter]
	public enum WorkActionItemType
	{
		Action,
		Group,
		Separator
	}

	[Flags]
	[JsonGuiSettingsEnumTypeConverter]
	public enum WorkActionPosition
	{
		None = 0,
		Context = 1,
		Toolbar = 2,
		MainToolbar = 4,
		/// <summary>
		/// ContextRequired is 9, so it also carries the Context bit 1.
		/// </summary>
		ContextRequired = 1 | 8,
		ContextOptional = 1 | 16,
		ToolbarRequired = 2 | 32,
		ToolbarOptional = 2 | 64,
		MainToolbarRequired = 4 | 128,
		MainToolbarOptional = 4 | 256
	}
}
