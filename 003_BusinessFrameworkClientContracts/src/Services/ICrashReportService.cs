/*
 * Contract for a singleton service that saves a crash report passed in as text.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services
{
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ICrashReportService
    {
        void SaveCrashReport(string report);
    }
}
