/*
 * Platform-specific settings whose only member is a Clone method.
 */
namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabasePlatformSettings
    {
        IDatabasePlatformSettings Clone();
    }
}
