/*
 * Resource groups with explicit values from None at 0 to Misc at 4.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Resources
{
    public enum ResourceGroup
    {
        None  = 0,
        Strings = 1,
        Images = 2,
        Icons = 3,
        Misc = 4
    }
}
