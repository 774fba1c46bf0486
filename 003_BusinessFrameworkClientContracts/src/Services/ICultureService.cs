/*
 * Contract for a singleton culture service. InitializeCulture takes a culture name string, and
 * CurrentCulture exposes a CultureInfo.
 */
using System.Globalization;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ICultureService
    {
        void InitializeCulture(string culture);

        CultureInfo CurrentCulture { get; }
    }
}
