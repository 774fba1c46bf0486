/*
 * Contract for a screen action item with display texts, position flags and an item type.
 */
namespace BusinessFramework.Client.Contracts.Screens
{
    public interface IScreenActionItem
    {
        string Title { get; }
        string Description { get; }
        string Image { get; }
        ScreenCommandPosition Position { get; }

        ScreenCommandItemType Type { get; }
    }
}
