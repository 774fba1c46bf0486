/*
 * Platform kinds; None, as 0, is what an unset PlatformType reads as.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    public enum PlatformTypes
    {
        None,
        Code,
        SQL
    }
}
