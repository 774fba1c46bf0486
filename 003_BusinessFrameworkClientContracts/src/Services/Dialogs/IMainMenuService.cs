/*
 * Contract, tagged with the scoped lifetime, that supplies the main menu's action items as a
 * read-only collection of IActionItem.
 */
using System.Collections.Generic;
using BusinessFramework.Client.Contracts.Actions;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.Dialogs;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IMainMenuService
{
    IReadOnlyCollection<IActionItem> GetActions();
}
