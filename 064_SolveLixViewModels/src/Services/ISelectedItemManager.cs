/*
 * Exposes backward and forward navigation commands, one pair for items and one pair for documents.
 * It is disposable and marked for singleton lifetime by its dependency attribute.
 */
using System;
using SolveLix.Services.Contracts.Commands;
using System.Windows.Input;

namespace SolveLix.ViewModels.Services
{
    [VelveLia.Extensions.DependencyInjection.ResolveDependency(VelveLia.Extensions.DependencyInjection.ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface ISelectedItemManager : IDisposable
    {
        ICommand NavigateBackward { get; }

        ICommand NavigateForward { get; }

        ICommand NavigateDocumentBackward { get; }

        ICommand NavigateDocumentForward { get; }
    }
}
