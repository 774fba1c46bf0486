/*
 * Contract for a scoped factory that returns an IScreenSettingsManager chosen by the name of a
 * screen settings controller.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.GuiSettings
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IScreenSettingsManagerFactory
    {
        IScreenSettingsManager GetManager(string screenSettingsControllerName);
    }
}
