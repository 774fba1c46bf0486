/*
 * Combines progress from several sub-processes into one overall percentage reported on a single
 * master callback. Processes are registered first, each with a weight or percent limit.
 * BeginProcess, or the first NextProcess, then picks a strategy matching the MultiProcessTypes
 * value. From then on, each SingleProcess raises InternalCallBack, and the handler maps that
 * sub-percent through the strategy under a lock and sends the result to the master. Text from
 * every sub-callback is relayed to the master, and every sub-callback's cancel check reads the
 * master's Cancelled flag, so cancelling the master reaches all of them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace BusinessFramework.Contracts.Utils.Processing
{
    public sealed class MultiProcess
    {
        private List<SingleProcess> _processes;
        private MultiProcessStatuses _status;
        private readonly ICallBack _callback;
        private CallBackStrategy _strategy;

        /// <summary>
        /// Passing null makes the main constructor create a fresh CallBack to act as the master.
        /// </summary>
        public MultiProcess(MultiProcessTypes type) : this(type, null!) { }

        private readonly MultiProcessTypes _type = MultiProcessTypes.StepByStep;
        /// <summary>
        /// Guards the status and strategy fields between percent events, which may arrive from
        /// several threads, and EndProcess.
        /// </summary>
        private readonly object _parallelSyncObj = new();

        public MultiProcess(MultiProcessTypes type, ICallBack callback)
        {
            _type = type;
            _callback = callback ?? new CallBack();
        }

        public ICallBack CallBack => _callback;

        /// <summary>
        /// Null before BeginProcess; with the Parallel strategy the getter throws
        /// NotSupportedException, because that strategy has no single current process.
        /// </summary>
        public ICallBack? CurrentProcess => _strategy?.CurrentProcess.CallBack;

        public bool Cancelled => _callback.Cancelled;

        /// <summary>
        /// The index is the value AddProcess returned, which is also the process Id.
        /// </summary>
        public ICallBack this[int index]
        {
            [DebuggerStepThrough]
            get => _processes[index].CallBack;
        }

        /// <summary>
        /// Replaces any existing list, discarding processes already added; it is refused only while
        /// the status is Processing.
        /// </summary>
        public void InitProcessList(int capacity)
        {
            if (_status == MultiProcessStatuses.Processing)
            {
                throw new ApplicationException("Can't use this method. MultiProcess already started.");
            }
            _processes = new List<SingleProcess>(capacity);
        }

        public int AddProcess()
        {
            return AddProcess(1);
        }

        /// <summary>
        /// The value goes to SingleProcess, and the strategies read each process's Factor either as
        /// a relative weight (StepByStep, Parallel) or as a cumulative end percent
        /// (StepByStepPercentLimit).
        /// </summary>
        public int AddProcess(int processWeightOrPercentLimit)
        {
            if (_processes is null)
            {
                InitProcessList(1);
            }

            // The current count becomes the process Id, which the step strategies use as a list
            // index, so Ids match positions only because processes are appended and never removed.
            var singleProcess = new SingleProcess(_processes!.Count, processWeightOrPercentLimit);
            // Progress goes through the strategy, cancellation asks the master, and text is
            // forwarded unchanged.
            singleProcess.InternalCallBack += singleProgress_PercentCallBack;
            singleProcess.CallBack.CancelMethod = CallBackCancelMethod;
            singleProcess.CallBack.TextChange += (_, e) => _callback.SendText(e.Text);
            _processes.Add(singleProcess);
            return _processes.Count - 1;
        }

        public void AddProcesses(int count)
        {
            for (var i = 0; i < count; i++)
            {
                AddProcess();
            }
        }

        /// <summary>
        /// Empty input does nothing; otherwise a missing list is created with exact capacity, and
        /// the values are added in order, so Ids follow argument order.
        /// </summary>
        public void AddRangeProcess(params int[] processWeightOrPercentLimits)
        {
            if (processWeightOrPercentLimits.Length == 0)
            {
                return;
            }
            if (_processes is null)
            {
                InitProcessList(processWeightOrPercentLimits.Length);
            }

            for (var i = 0; i < processWeightOrPercentLimits.Length; i++)
            {
                AddProcess(processWeightOrPercentLimits[i]);
            }
        }

        /// <summary>
        /// Repeated calls do nothing while a strategy exists, so the master's BeginProcess fires
        /// only once per run.
        /// </summary>
        public void BeginProcess()
        {
            if (_strategy is null)
            {
                _strategy = GetStrategy();
                _callback.BeginProcess();
            }
        }

        /// <summary>
        /// The first call starts the run and returns the first process's callback without
        /// advancing. Later calls advance one step and return null after the last process. With
        /// Parallel, this throws NotSupportedException.
        /// </summary>
        public ICallBack? NextProcess()
        {
            if (_strategy is null)
            {
                BeginProcess();
                return _strategy.CurrentProcess.CallBack;
            }

            return _strategy.NextProcess()
                ? _strategy.CurrentProcess.CallBack
                : null;
        }

        /// <summary>
        /// Done under the lock so an in-flight percent event sees either the running strategy or
        /// none. The process list is kept, so a new run can begin with the same processes.
        /// </summary>
        public void EndProcess()
        {
            lock (_parallelSyncObj)
            {
                _status = MultiProcessStatuses.None;
                _strategy = null;
                _callback.EndProcess();
            }
        }

        /// <summary>
        /// Drops processes and strategy but leaves the status unchanged and does not notify the
        /// master callback.
        /// </summary>
        public void Clear()
        {
            _processes = null;
            _strategy = null;
        }

        private bool CallBackCancelMethod()
        {
            return _callback.Cancelled;
        }

        /// <summary>
        /// Status becomes Processing before the list is checked; an absent or empty list throws.
        /// </summary>
        private CallBackStrategy GetStrategy()
        {
            _status = MultiProcessStatuses.Processing;
            if (_processes is null || _processes.Count == 0)
            {
                throw new ApplicationException("Initialize and add processes before use multi process");
            }

            switch (_type)
            {
                case MultiProcessTypes.Parallel:
                    {
                        return new Parallel(_processes);
                    }
                case MultiProcessTypes.StepByStep:
                    {
                        return new StepByStep(_processes);
                    }
                case MultiProcessTypes.StepByStepPercentLimit:
                    {
                        return new StepByStepPercentLimit(_processes);
                    }
                default:
                    {
                        throw new ApplicationException("Wrong logical branch.");
                    }
            }
        }

        /// <summary>
        /// The status is checked once outside the lock to skip idle events cheaply, and again
        /// inside it because EndProcess may have run in between. The strategy is copied to a local
        /// under the lock.
        /// </summary>
        private void singleProgress_PercentCallBack(object sender, InternalPercentCallBackEventArgs e)
        {
            if (_status == MultiProcessStatuses.Processing)
            {
                lock (_parallelSyncObj)
                {
                    var strategy = _strategy;
                    if (_status == MultiProcessStatuses.Processing && strategy is not null)
                    {
                        _callback.SendPercent(strategy.Calculate(e));
                    }
                }
            }
        }

        #region Nested Types

        /// <summary>
        /// Adds the Id of the reporting process to the percent passed to the base class.
        /// </summary>
        internal class InternalPercentCallBackEventArgs : CallBackEventArgs
        {
            private readonly int _id = -1;

            public InternalPercentCallBackEventArgs(int processId, int pCurrentPercent) : base(pCurrentPercent)
            {
                _id = processId;
            }

            public int Id
            {
                [DebuggerStepThrough]
                get => _id;
            }
        }

        /// <summary>
        /// Turns one sub-process percent event into an overall percent. The base CurrentProcess and
        /// NextProcess throw, so only the step strategies support walking through processes.
        /// </summary>
        private abstract class CallBackStrategy
        {
            private readonly List<SingleProcess> _processes;

            public abstract int Calculate(InternalPercentCallBackEventArgs e);

            protected CallBackStrategy(List<SingleProcess> processes)
            {
                if (processes is null)
                {
                    throw new ArgumentNullException("processes");
                }

                if (processes.Count == 0)
                {
                    throw new ArgumentException("Processes list is empty", "processes");
                }

                _processes = processes;
            }

            public virtual SingleProcess CurrentProcess => throw new NotSupportedException();

            protected List<SingleProcess> Processes
            {
                [DebuggerStepThrough]
                get => _processes;
            }

            public virtual bool NextProcess()
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Starts at the first process and walks forward by Id; on the last process NextProcess
        /// returns false and leaves the current process unchanged.
        /// </summary>
        private abstract class StepByStepBase : CallBackStrategy
        {
            protected SingleProcess? _currentProcess;

            protected StepByStepBase(List<SingleProcess> processes) : base(processes)
            {
                _currentProcess = processes[0];
            }

            public sealed override SingleProcess CurrentProcess
            {
                [DebuggerStepThrough]
                get => _currentProcess!;
            }

            public override bool NextProcess()
            {
                if (_currentProcess is null || _currentProcess.Id == Processes.Count - 1)
                {
                    return false;
                }

                _currentProcess = Processes[_currentProcess.Id + 1];
                return true;
            }
        }

        /// <summary>
        /// Gives each process a share of 100 * Factor / total Factor, and counts finished processes
        /// as fully done.
        /// </summary>
        private sealed class StepByStep : StepByStepBase
        {
            private int _completedProcessPercent;
            private readonly int _allProcessWeight;

            public StepByStep(List<SingleProcess> processes) : base(processes)
            {
                _completedProcessPercent = 0;
                _allProcessWeight = 0;
                // The total is summed once here, so processes added after the strategy is built
                // are not counted.
                foreach (var process in processes)
                {
                    _allProcessWeight += process.Factor;
                }
            }

            public override bool NextProcess()
            {
                var result = base.NextProcess();
                if (result)
                {
                    _completedProcessPercent = 0;
                    // Each finished share is truncated on its own, so the completed sum can fall a
                    // little short of the exact value.
                    for (var i = 0; i < CurrentProcess.Id; i++)
                    {
                        _completedProcessPercent += 100 * Processes[i].Factor / _allProcessWeight;
                    }
                }

                return result;
            }

            public override int Calculate(InternalPercentCallBackEventArgs e)
            {
                // An event from a process later than the current one moves the current process
                // forward to it; events from earlier processes never move it back.
                if (_currentProcess!.Id < e.Id)
                {
                    _completedProcessPercent = 0;
                    for (var i = 0; i < e.Id; i++)
                    {
                        _completedProcessPercent += 100 * Processes[i].Factor / _allProcessWeight;
                    }
                    _currentProcess = Processes[e.Id];
                }

                // Example: Factors 1 and 3 give a total of 4. With the second process at 50%,
                // completed is 100*1/4 = 25 and 50*3/4 = 37 by integer division, giving 62.
                return _completedProcessPercent + e.Percent * _currentProcess.Factor / _allProcessWeight;
            }
        }

        /// <summary>
        /// Reads Factors as cumulative end percents: each process spans from the previous Factor up
        /// to its own, and the first starts at 0.
        /// </summary>
        private sealed class StepByStepPercentLimit : StepByStepBase
        {
            private int _currentInterval;
            private int _currentPercentLimit;

            public StepByStepPercentLimit(List<SingleProcess> processes) : base(processes)
            {
                _currentPercentLimit = 0;
                _currentInterval = CurrentProcess.Factor;
            }

            public override bool NextProcess()
            {
                var result = base.NextProcess();
                if (result)
                {
                    // The previous process's end percent becomes the floor, and the gap up to this
                    // process's end is the interval.
                    _currentPercentLimit = Processes[CurrentProcess.Id - 1].Factor;
                    _currentInterval = CurrentProcess.Factor - _currentPercentLimit;
                }

                return result;
            }

            public override int Calculate(InternalPercentCallBackEventArgs e)
            {
                if (_currentProcess!.Id < e.Id)
                {
                    _currentProcess = Processes[e.Id];
                    // Example: limits 30 and 100, with the second process at 50%, give a floor of
                    // 30 and an interval of 70, so the result is 30 + 50*70/100 = 65.
                    _currentInterval = _currentProcess.Factor - Processes[e.Id - 1].Factor;
                    _currentPercentLimit = Processes[e.Id - 1].Factor;
                }

                return _currentPercentLimit + (e.Percent * _currentInterval / 100);
            }
        }

        /// <summary>
        /// Returns the Factor-weighted mean of every process's current percent, whichever process
        /// raised the event; for example, Factors 1 and 3 at 40% and 80% give (40 + 240) / 4 = 70.
        /// </summary>
        private sealed class Parallel : CallBackStrategy
        {
            private readonly int _allProcessWeight;
            public Parallel(List<SingleProcess> processes) : base(processes)
            {
                _allProcessWeight = 0;
                foreach (var process in processes)
                {
                    _allProcessWeight += process.Factor;
                }
            }

            public override int Calculate(InternalPercentCallBackEventArgs e)
            {
                var tempResult = 0;
                foreach (var process in Processes)
                {
                    tempResult += process.CallBack.CurrentPercent * process.Factor;
                }

                return tempResult / _allProcessWeight;
            }
        }
        #endregion
    }
}
