/*
 * Scoped contract for sending a text error report, by default as an attachment, returning a bool.
 */
namespace BusinessFramework.Client.Contracts.Services
{
    using VelveLia.Extensions.DependencyInjection;

    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface ISendErrorReportService
    {
        bool Send(string report, bool asAttach = true);
    }
}
