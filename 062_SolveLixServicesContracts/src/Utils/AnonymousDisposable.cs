using System;

namespace SolveLix.Services.Contracts.Utils
{
    /// <summary>
    /// Runs the given action on the first Dispose; later calls do nothing.
    /// </summary>
    public sealed class AnonymousDisposable : IDisposable
    {
        private Action _dispose;

        public AnonymousDisposable(Action dispose)
        {
            _dispose = dispose;
        }

        public void Dispose()
        {
            var dispose = _dispose;
            _dispose = null;
            dispose?.Invoke();
        }
    }
}
