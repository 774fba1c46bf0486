/*
 * Editable display name and description, plus a way to get a default display name.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public interface IDisplayedObject
    {
        string DisplayName { get; set; }
        string Description { get; set; }
        string GetDefaultDisplayName();
    }
}
