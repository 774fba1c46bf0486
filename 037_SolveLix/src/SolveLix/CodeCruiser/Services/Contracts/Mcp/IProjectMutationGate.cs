/*
 * Runs work through a gate that keeps reads apart from named mutations, and IsMutationInProgress
 * and CurrentOperation show the mutation under way. Async actions receive a CancellationToken and
 * callers may pass one, defaulting to none. The sync forms take no token.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SolveLix.CodeCruiser.Services.Contracts.Mcp
{
    public interface IProjectMutationGate
    {
        bool IsMutationInProgress { get; }
        string? CurrentOperation { get; }
        Task<T> RunReadAsync<T>(Func<CancellationToken, Task<T>> action, CancellationToken cancellationToken = default);
        Task<T> RunMutationAsync<T>(string operation, Func<CancellationToken, Task<T>> action, CancellationToken cancellationToken = default);
        T RunMutationSync<T>(string operation, Func<T> action);
        void RunMutationSync(string operation, Action action);
    }
}
