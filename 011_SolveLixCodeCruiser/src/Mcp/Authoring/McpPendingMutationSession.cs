/*
 * Holds the state of one pending mutation session behind a single lock: the staging solution, the
 * baseline module and its snapshot, the backup path, the project path and the names of the
 * operations registered so far. Begin opens a session only when none is open, Register records
 * operations only while one is open, and Clear closes it and then deletes old-style backup folders
 * beside the project. ScheduleReview debounces a review callback: each call replaces the pending
 * timer, and the callback runs once the delay passes with no newer call, outside the lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace SolveLix.CodeCruiser.Mcp.Authoring;

internal sealed class McpPendingMutationSession
{
    /// <summary>
    /// Every field is read and written under this lock, including from the timer callback's thread.
    /// </summary>
    private readonly object _sync = new();
    private readonly List<string> _operations = new();
    private Timer _reviewTimer;
    private SolveLix.CodeCruiser.Data.Solution _stagingSolution;
    private SolveLix.CodeCruiser.Data.Module _baselineModule;
    private McpMutationBaselineSnapshot _baselineSnapshot;
    private string _backupPath;
    private string _projectPath;
    private Action _reviewCallback;

    public bool IsActive
    {
        get
        {
            lock (_sync)
            {
                // The session counts as open exactly while a staging solution is set; Clear sets
                // it back to null.
                return _stagingSolution is not null;
            }
        }
    }

    public void Begin(
        SolveLix.CodeCruiser.Data.Solution stagingSolution,
        SolveLix.CodeCruiser.Data.Module baselineModule,
        string backupPath,
        string projectPath)
    {
        lock (_sync)
        {
            // A second Begin during an open session is ignored, so the first session's baseline
            // and operations are kept and the caller is not told.
            if (_stagingSolution is not null)
            {
                return;
            }

            _stagingSolution = stagingSolution;
            _baselineModule = baselineModule;
            // The snapshot is taken once, when the session opens.
            _baselineSnapshot = McpMutationBaselineSnapshot.Capture(baselineModule);
            _backupPath = backupPath;
            // Stored as a full path, so a relative path is resolved against the current directory
            // at Begin time rather than at later reads.
            _projectPath = System.IO.Path.GetFullPath(projectPath);
            _operations.Clear();
        }
    }

    public SolveLix.CodeCruiser.Data.Solution GetStagingSolution()
    {
        lock (_sync)
        {
            return _stagingSolution;
        }
    }

    public void Register(string operation)
    {
        lock (_sync)
        {
            // Operations registered while no session is open are dropped.
            if (_stagingSolution is null)
            {
                return;
            }

            _operations.Add(operation);
        }
    }

    public IReadOnlyList<string> GetOperations()
    {
        lock (_sync)
        {
            // Returns a copy, so callers can enumerate it while other threads register more
            // operations.
            return _operations.ToArray();
        }
    }

    public SolveLix.CodeCruiser.Data.Module GetBaselineModule()
    {
        lock (_sync)
        {
            return _baselineModule;
        }
    }

    public McpMutationBaselineSnapshot GetBaselineSnapshot()
    {
        lock (_sync)
        {
            return _baselineSnapshot;
        }
    }

    public string GetBackupPath()
    {
        lock (_sync)
        {
            return _backupPath;
        }
    }

    public string GetProjectPath()
    {
        lock (_sync)
        {
            return _projectPath;
        }
    }

    public void ScheduleReview(Action callback, int debounceMilliseconds)
    {
        lock (_sync)
        {
            _reviewCallback = callback;
            // Disposing the previous timer restarts the wait: with a 500 ms delay, calls at 0 ms
            // and 300 ms fire once, at about 800 ms, with the later callback.
            _reviewTimer?.Dispose();
            _reviewTimer = new Timer(_ =>
            {
                Action cb;
                // The callback is read and the timer cleared under the lock, but invoked after it
                // is released, so other threads are not blocked while the callback runs.
                lock (_sync)
                {
                    cb = _reviewCallback;
                    _reviewTimer?.Dispose();
                    _reviewTimer = null;
                }

                cb?.Invoke();
            }, null, debounceMilliseconds, Timeout.Infinite);
        }
    }

    public void CancelScheduledReview()
    {
        lock (_sync)
        {
            _reviewTimer?.Dispose();
            _reviewTimer = null;
            // A timer tick already waiting for the lock then reads a null callback and does
            // nothing.
            _reviewCallback = null;
        }
    }

    public void Clear()
    {
        string backupPath;
        string projectPath;

        lock (_sync)
        {
            _reviewTimer?.Dispose();
            _reviewTimer = null;
            _reviewCallback = null;
            _stagingSolution = null;
            _baselineModule = null;
            _baselineSnapshot = null;
            // The path is copied under the lock so the disk work of pruning runs after the lock is
            // released.
            projectPath = _projectPath;
            _backupPath = null;
            _projectPath = null;
            _operations.Clear();
        }

        // Clear on a session that was never opened has no path and skips pruning.
        if (!string.IsNullOrWhiteSpace(projectPath))
        {
            McpProjectBackup.PruneLegacyBackupsNextToProject(projectPath);
        }
    }
}
