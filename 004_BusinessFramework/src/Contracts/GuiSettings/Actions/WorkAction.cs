/*
 * Action entry in a tree of GUI work actions, with the fixed discriminator Action. It names an
 * action, a wizard or an entity controller, and can carry a status field with its options and a
 * shortcut.
 */
using BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers;

namespace BusinessFramework.Contracts.GuiSettings.Actions;

public sealed class WorkAction : WorkActionItem
{
	public override WorkActionItemType Type => WorkActionItemType.Action;
	public string ActionName { get; set; }
	public string WizardName { get; set; }
	public int? ActionType { get; set; }
	public string EntityController { get; set; }

	public string StatusField { get; set; }
	public CustomViewerOption[] StatusOptions { get; set; }
	
	public ShortcutKey? Shortcut { get; set; }
}
