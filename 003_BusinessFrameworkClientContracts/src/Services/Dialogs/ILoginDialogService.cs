/*
 * Contract, tagged with the scoped lifetime, that shows a login dialog for the given session and
 * last login string and returns a bool.
 */
using BusinessFramework.Client.Contracts.Connection;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface ILoginDialogService
{
    bool ShowDialog(ISession session, string lastLogin);
}
