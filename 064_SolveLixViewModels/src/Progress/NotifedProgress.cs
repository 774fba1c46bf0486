/*
 * Tracks one run of progress through a fixed sequence: Start once, then any number of Update
 * calls, then Finish once. Each step raises change notifications for the properties it touched.
 * Calls out of that order throw InvalidOperationException, and a finished instance cannot be
 * started again. When Start gets no maximum, the progress stays indeterminate until Finish, with
 * Maximum pinned to 1.
 */
using System;
using SolveLix.Common.Progress;

namespace SolveLix.ViewModels.Progress
{
    public class NotifedProgress : NotifyObject, IProgress
    {
        public bool Indeterminated
        {
            // True only between Start and Finish, and only when Start received no maximum.
            get { return (_indeterminated && _started && !_finished); }
        }

        public int Value { get; private set; }

        public int Maximum { get; private set; }

        public string Information { get; private set; }

        public void Start(int? maximum)
        {
            // Together these checks make Start one-shot: a second call, or any call after Finish,
            // throws.
            if (_started)
            {
                throw new InvalidOperationException("Progress already started");
            }
            if (_finished)
            {
                throw new InvalidOperationException("Progress already finished");
            }
            _started = true;
            Value = 0;

            // For example, Start(5) gives Maximum 5 with determinate progress, Start(0) or a
            // negative value throws, and Start(null) gives Maximum 1 with indeterminate progress.
            if (maximum != null)
            {
                if (maximum.Value <= 0)
                    throw new ArgumentOutOfRangeException("maximum");

                Maximum = maximum.Value;
                _indeterminated = false;
            }
            else
            {
                Maximum = 1;
                _indeterminated = true;
            }

            OnPropertiesChanged("Value", "Maximum", "Indeterminated");
        }

        public void Update(int value)
        {
            if (!_started)
            {
                throw new InvalidOperationException("Progress not started");
            }
            if (_finished)
            {
                throw new InvalidOperationException("Progress already finished");
            }

            // Negative values throw, while values above Maximum are clamped, so with Maximum 10 a
            // call to Update(15) stores 10.
            if (value < 0)
                throw new ArgumentOutOfRangeException("value");
            else if (value > Maximum)
                value = Maximum;

            Value = value;
            OnPropertiesChanged("Value");
        }

        public void Update(string information)
        {
            if (!_started)
            {
                throw new InvalidOperationException("Progress not started");
            }
            if (_finished)
            {
                throw new InvalidOperationException("Progress already finished");
            }

            // Start and Finish leave Information as it is, so the last text set here stays after
            // finishing.
            Information = information;
            OnPropertiesChanged("Information");
        }

        public void Finish()
        {
            if (!_started)
            {
                throw new InvalidOperationException("Progress not started");
            }
            if (_finished)
            {
                throw new InvalidOperationException("Progress already finished");
            }

            _finished = true;
            // Finishing fills the value to Maximum, and _finished turns Indeterminated off.
            Value = Maximum;

            OnPropertiesChanged("Value", "Indeterminated");
        }

        private bool _started;
        private bool _finished;
        private bool _indeterminated;
    }
}
