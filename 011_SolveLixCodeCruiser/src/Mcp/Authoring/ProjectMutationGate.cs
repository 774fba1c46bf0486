using System;
using System.Threading;
using System.Threading.Tasks;
using SolveLix.CodeCruiser.Services.Contracts.Mcp;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

/// <summary>
/// Serializes authoring mutations in the MCP host.
/// </summary>
internal sealed class ProjectMutationGate : IProjectMutationGate
{
    private readonly SemaphoreSlim _mutationLock = new(1, 1);
    private readonly object _stateLock = new();
    private int _mutationDepth;
    private int _lockOwnerThreadId;
    private object _ownerToken;
    private readonly AsyncLocal<object> _flowOwner = new();
    private string _currentOperation;

    /// <summary>
    /// Read without the state lock; this only indicates whether a mutation is in progress and may
    /// be stale by the time the caller uses it.
    /// </summary>
    public bool IsMutationInProgress =>
        Volatile.Read(ref _mutationDepth) > 0;

    public string CurrentOperation
    {
        get
        {
            lock (_stateLock)
            {
                return _currentOperation;
            }
        }
    }

    public Task<T> RunReadAsync<T>(
        Func<CancellationToken, Task<T>> action,
        CancellationToken cancellationToken = default)
    {
        // Reads are not queued behind mutations.
        return action(cancellationToken);
    }

    public async Task<T> RunMutationAsync<T>(
        string operation,
        Func<CancellationToken, Task<T>> action,
        CancellationToken cancellationToken = default)
    {
        var acquired = false;
        var enteredMutation = false;

        try
        {
            // A nested call of the owner only raises the depth. Waiting on the semaphore again
            // would deadlock, since its count is 1.
            if (IsReentrantMutation())
            {
                EnterMutation(operation, false);
                enteredMutation = true;
            }
            else
            {
                await _mutationLock.WaitAsync(cancellationToken).ConfigureAwait(false);
                acquired = true;
                EnterMutation(operation, false);
                enteredMutation = true;
            }

            return await action(cancellationToken).ConfigureAwait(false);
        }
        finally
        {
            // The flags keep the depth and semaphore untouched when WaitAsync was cancelled before
            // either was taken.
            if (enteredMutation)
            {
                ExitMutation();
            }

            if (acquired)
            {
                _mutationLock.Release();
            }
        }
    }

    /// <summary>
    /// The synchronous variant blocks the calling thread. Reentrant calls skip depth tracking, so
    /// CurrentOperation keeps the outer operation name.
    /// </summary>
    public T RunMutationSync<T>(string operation, Func<T> action)
    {
        if (IsReentrantMutation())
        {
            return action();
        }

        _mutationLock.Wait();
        try
        {
            EnterMutation(operation, true);
            return action();
        }
        finally
        {
            ExitMutation();
            _mutationLock.Release();
        }
    }

    public void RunMutationSync(string operation, Action action)
    {
        RunMutationSync(operation, () =>
        {
            action();
            return true;
        });
    }

    /// <summary>
    /// A call is reentrant when it runs in the execution flow that entered the gate, which follows
    /// the owner across awaits and thread switches, or on the thread of a synchronous owner, which
    /// stays blocked below it. An async owner frees its thread at each await, so other flows on
    /// that thread still wait.
    /// </summary>
    private bool IsReentrantMutation() =>
        Volatile.Read(ref _mutationDepth) > 0 &&
        (Volatile.Read(ref _lockOwnerThreadId) == Environment.CurrentManagedThreadId ||
         _flowOwner.Value is { } token && ReferenceEquals(token, Volatile.Read(ref _ownerToken)));

    private void EnterMutation(string operation, bool blocksThread)
    {
        lock (_stateLock)
        {
            if (_mutationDepth == 0)
            {
                Volatile.Write(ref _lockOwnerThreadId, blocksThread ? Environment.CurrentManagedThreadId : 0);
                var token = new object();
                Volatile.Write(ref _ownerToken, token);
                _flowOwner.Value = token;
            }

            _mutationDepth++;
            _currentOperation = operation;
        }
    }

    private void ExitMutation()
    {
        lock (_stateLock)
        {
            // Guards against an unbalanced exit by resetting to the idle state instead of letting
            // the depth go negative.
            if (_mutationDepth <= 0)
            {
                _mutationDepth = 0;
                _currentOperation = null;
                Volatile.Write(ref _lockOwnerThreadId, 0);
                Volatile.Write(ref _ownerToken, null);
                return;
            }

            _mutationDepth--;
            if (_mutationDepth == 0)
            {
                _currentOperation = null;
                Volatile.Write(ref _lockOwnerThreadId, 0);
                Volatile.Write(ref _ownerToken, null);
            }
        }
    }
}
