/*
 * Registers MsBuildService as the implementation of IMsBuildService through the container
 * registrator's Singleton call.
 */
namespace SolveLix.CodeCruiser.Services.Build
{
    using Contracts.Build;
    using DI.Contracts;

    public static class BuildDependencyConfiguration
    {
        // Public methods

        public static void Configure(IContainerRegistrator registrator)
        {
            registrator.Singleton<IMsBuildService, MsBuildService>();
        }
    }
}
