/*
 * Contract for a singleton, read-only service that reports the product name and whether the
 * application is deployed.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IDeploymentManifestService
    {
        string ProductName { get; }

        bool IsApplicationDeployed { get; }
    }
}
