/*
 * Field kinds: none, plain, or a navigation to a parent, a single child or a child collection.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Common
{
    public enum EntityFieldType
    {
        None,
        Plain,
        NavigationParent,
        NavigationChildSingle,
        NavigationChildCollection,
    }
}
