/*
 * Singleton-marked service that gives an object's type property definition and change trackers.
 */
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.Common.Collections;
using SolveLix.Common;

namespace SolveLix.ViewModels.TreeView.ViewModelManager
{
    [VelveLia.Extensions.DependencyInjection.ResolveDependency(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IPropertyChangeTrackerManager
    {
        TypePropertyDefinition GetTypePropertyDefinition(object obj);

        /// <summary>
        /// The result is nullable; path is optional and defaults to null.
        /// </summary>
        IPropertyChangeTracker? GetChangeTracker(
            object obj,
            IPropertyDefinitionPath? path = null);
    }
}
