/*
 * Database switcher over view model managers that also lists the available platforms as
 * decorators.
 */
using System.Collections.Generic;
using SolveLix.Database.Contracts;
using VelveLia.Extensions.DependencyInjection;

namespace SolveLix.CodeCruiser.ViewModels.Contracts.Database.Management
{
    /// <summary>
    /// Carries the same singleton lifetime attribute as the manager contract it switches between.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IDatabaseViewModelSwitcher : IDatabaseSwitcher<IDatabaseViewModelManager>
    {
        /// <summary>
        /// Returns all avaliable platform
        /// </summary>
        /// <returns></returns>
        IEnumerable<DatabasePlatformDecorator> GetPlatformList();
    }
}
