/*
 * Selection observer that also raises Changed for subscribers; it is marked for singleton
 * lifetime.
 */
using System;

namespace SolveLix.ViewModels.Services
{
    [VelveLia.Extensions.DependencyInjection.ResolveDependency(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ISelectedItemService : ISelectedItemObserver
    {
        event EventHandler<SelectedItemEventArgs> Changed;
    }
}
