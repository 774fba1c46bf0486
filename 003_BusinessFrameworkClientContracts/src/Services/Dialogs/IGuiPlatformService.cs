/*
 * Contract, tagged with the scoped lifetime, with a paired parameterless Initialize and Exit call.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IGuiPlatformService
{
    void Initialize();

    void Exit();
}
