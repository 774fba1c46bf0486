/*
 * Registers the legacy control services as singletons: the shared ResourceControlSetHolder
 * instance as the control set holder, and ControlPropertiesService as the control properties
 * service.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using Microsoft.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.Export.Data.Legacy;

public static class LegacyDependencyConfiguration
{
    public static void Configure(IServiceCollection services)
    {
        services.AddSingleton<IControlSetHolder>(ResourceControlSetHolder.Instance);
        services.AddSingleton<IControlPropertiesService, ControlPropertiesService>();
    }
}
