/*
 * Separator entry with no data beyond the shared base properties.
 */
namespace BusinessFramework.Contracts.GuiSettings.Actions;

public sealed class WorkActionSeparator : WorkActionItem
{
	public override WorkActionItemType Type => WorkActionItemType.Separator;
}
