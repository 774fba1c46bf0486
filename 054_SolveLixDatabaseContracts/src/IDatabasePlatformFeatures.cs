/*
 * Two flags telling callers whether a platform offers preview and system initialization.
 */
namespace SolveLix.Database.Contracts
{
    public interface IDatabasePlatformFeatures
    {
        bool Preview { get; }
        bool SystemInitialization { get; }
    }
}
