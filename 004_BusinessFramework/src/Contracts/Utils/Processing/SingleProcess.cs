/*
 * Tracks the progress of one numbered sub-process. It owns a CallBack, listens to its
 * PercentChange, and re-raises each change as InternalCallBack. The re-raised event carries only
 * the process Id and the percent, wrapped in MultiProcess's event arguments. TextCallBackEventArgs
 * is a separate event argument that carries a text string, fixed at construction.
 */
using System;
using System.Diagnostics;
using BusinessFramework.Contracts.Utils.Processing;

namespace BusinessFramework.Contracts.Utils.Processing
{
    sealed internal class SingleProcess
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _factor;

        /// <summary>
        /// The -1 initializer is always replaced, because the constructor either throws or assigns
        /// a non-negative id.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly int _id = -1;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CallBack _callback;

        public event EventHandler<MultiProcess.InternalPercentCallBackEventArgs> InternalCallBack;

        public SingleProcess(int id, int factor)
        {
            if (id < 0)
            {
                throw new ArgumentException("Id for single process can't less then 0.", "id");
            }
            // Only a factor of exactly zero is rejected here.
            if (factor == 0)
            {
                throw new ArgumentException("Factor for single process can't equal or less then 0.", "factor");
            }
            _id = id;
            _factor = factor;
            _callback = new CallBack();
            // From here on, progress reported through the CallBack property reaches
            // InternalCallBack subscribers.
            _callback.PercentChange += callback_PercentChange;
        }

        public int Id
        {
            [DebuggerStepThrough]
            get { return _id; }
        }

        public int Factor
        {
            [DebuggerStepThrough]
            get { return _factor; }
        }

        public CallBack CallBack
        {
            [DebuggerStepThrough]
            get { return _callback; }
        }

        private void callback_PercentChange(object sender, CallBackEventArgs e)
        {
            //Передаем в обработчик только ИД процесса и прогресс
            if (InternalCallBack != null)
            {
                // Without a subscriber the change is dropped. With one, it receives this instance
                // as sender together with the Id, so listeners can tell processes apart.
                InternalCallBack(this,
                                 new MultiProcess.InternalPercentCallBackEventArgs(Id, e.Percent));
            }
        }
    }

    /// <summary>
    /// Аргументы события возврата текста
    /// </summary>
    [Serializable]
    public class TextCallBackEventArgs : EventArgs
    {
        private readonly string m_text;

        public TextCallBackEventArgs(string text)
        {
            m_text = text;
        }

        public string Text
        {
            [DebuggerStepThrough]
            get { return m_text; }
        }
    }
}
