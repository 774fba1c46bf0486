/*
 * Code or SQL platform kinds; Code, as 0, is the default.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation
{
    public enum CodePlatformTypes
    {
        Code,
        SQL
    }
}
