/*
 * Gives where a label sits, Left or Top; Left is the zero value.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public enum LabelPosition
    {
        Left,
        Top
    }
}
