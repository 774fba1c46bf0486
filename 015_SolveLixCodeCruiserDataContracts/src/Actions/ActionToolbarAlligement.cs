/*
 * Choice of toolbar side for an action: left or right.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Actions
{
    public enum ActionToolbarAlligement
    {
        Left,
        Right
    }
}
