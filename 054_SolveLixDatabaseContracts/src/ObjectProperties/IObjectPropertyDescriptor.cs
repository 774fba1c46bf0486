/*
 * Describes one property by its key and an optional display name, and formats a value for display.
 */
namespace SolveLix.Database.Contracts.ObjectProperties
{
    public interface IObjectPropertyDescriptor
    {
        object Key { get; }

        string? DisplayName { get; }

        string? GetDisplayValue(object value);
    }
}
