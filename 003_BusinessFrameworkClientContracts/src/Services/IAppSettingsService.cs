/*
 * Contract for singleton, read-only application settings. They cover tray behaviour, default
 * culture, integrated security, request timeouts and whether the server instance name is shown.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IAppSettingsService
    {
        bool MinimizeToTray { get; }

        string DefaultCulture { get; }

        bool IntegratedSecurity { get; }

        /// <summary>
        /// The unit is not stated here, unlike ODataRequestTimeout, which is in seconds.
        /// </summary>
        int RequestTimeout { get; }

        bool ShowServerInstanceName { get; }

        /// <summary>
        /// Таймаут для OData запросов в секундах.
        /// </summary>
        int ODataRequestTimeout { get; }
    }
}
