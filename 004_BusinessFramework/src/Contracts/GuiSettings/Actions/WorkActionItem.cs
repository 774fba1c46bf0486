/*
 * Base of the work-action tree entries. The abstract Type is the discriminator that
 * WorkActionItemJsonConverter reads to choose the concrete class; the other members are shared
 * display and layout properties.
 */
namespace BusinessFramework.Contracts.GuiSettings.Actions;

public abstract class WorkActionItem
{
    public abstract WorkActionItemType Type { get; }

    public string Title { get; set; }
    public string Description { get; set; }
    public string Image { get; set; }
    public string ClassName { get; set; }
    public WorkActionPosition Position { get; set; }
    public WorkActionToolbarAlligement ToolbarAlligement { get; set; }
}
