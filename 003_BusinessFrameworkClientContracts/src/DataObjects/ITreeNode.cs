/*
 * Contract for a tree node that exposes its id and an optional parent id.
 */
namespace BusinessFramework.Client.Contracts.DataObjects
{
    public interface ITreeNode
    {
        int GetId();
        int? GetParentId();
    }
}
