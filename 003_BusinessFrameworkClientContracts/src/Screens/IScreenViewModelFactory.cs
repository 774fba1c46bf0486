/*
 * Contract for a scoped factory that creates an IScreenViewModel for a screen identified by name.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Screens
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IScreenViewModelFactory
    {
        IScreenViewModel Create(string screenName);
    }
}
