/*
 * Enumerations for an action command's state and the kind of an action item.
 */
namespace BusinessFramework.Client.Contracts.Actions
{
    public enum ActionCommandState
    {
        Enabled,
        Disabled,
        Alternate,
    }

    public enum ActionItemType
    {
        None,
        Action,
        Group,
        Separator
    }
}
