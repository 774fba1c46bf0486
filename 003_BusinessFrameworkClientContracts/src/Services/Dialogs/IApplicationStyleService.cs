/*
 * Contract, tagged with the scoped lifetime, for listing the available style names and for
 * applying or resetting a style.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IApplicationStyleService
{
    string[] AvailableStyles { get; }

    void ApplyStyle(string style);

    void ResetStyle();
}
