/*
 * Contract, tagged with the scoped lifetime, that shows a dialog for the given report text.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface ISendErrorReportDialogService
{
    void Show(string report);
}
