/*
 * Contract, tagged with the scoped lifetime, with Push and Pop calls on forms and a CurrentForm
 * property read alongside them.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IModalFormService
{
    object CurrentForm { get; }

    void Push(object form);

    void Pop();
}
