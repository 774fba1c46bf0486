/*
 * Lets list items read and assign the key the converter uses as their JSON property name.
 */
namespace SolveLix.Data.Contracts.Serialization;

public interface IListAsObjectItem
{
    string? GetItemKey();
    void SetItemKey(string? key);
}
