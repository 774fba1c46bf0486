/*
 * Group entry holding nested work-action items, whose array is read and written through
 * WorkActionItemArrayJsonConverter.
 */
using System.Text.Json.Serialization;
using BusinessFramework.Contracts.GuiSettings.Json;

namespace BusinessFramework.Contracts.GuiSettings.Actions;

public sealed class WorkActionGroup : WorkActionItem
{
	public override WorkActionItemType Type => WorkActionItemType.Group;

	[WorkActionItemArrayJsonConverter]
	public WorkActionItem[] Items { get; set; }
}
