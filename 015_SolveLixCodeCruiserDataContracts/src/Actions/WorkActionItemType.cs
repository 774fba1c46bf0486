/*
 * Kind of an action tree entry, with explicit values 0 to 2.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public enum WorkActionItemType
    {
        Action = 0,
        Group = 1,
        LocalAction = 2,
    }
}
