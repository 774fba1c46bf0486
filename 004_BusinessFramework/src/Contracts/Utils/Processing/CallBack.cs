/*
 * Tracks the progress of a long operation as a percent and raises PercentChange and TextChange
 * events, with cancellation through a delegate and pause or resume through a manual reset event.
 * Call BeginProcess to reset, SendPercent or SendText while working, and EndProcess to finish.
 * With a positive increment step, the right border grows whenever a reported percent reaches it,
 * and CurrentPercent scales the raw value back onto 0..100. Suspend blocks any thread that calls
 * CheckSuspend, reads Cancelled or raises an event, until Resume is called. While suspended, a
 * timer polls the cancel delegate so that a cancel can release waiting threads.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.ComponentModel;

namespace BusinessFramework.Contracts.Utils.Processing
{
	public sealed class CallBack : ICallBack
	{
		public const int DefaultRightBorder = 100;
		public const int DefaultRightBorderIncrementStep = 10;

		private static readonly object ms_syncObj = new object();

		private Func<bool> _cancelMethod;
		private int m_currentPercent;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly int m_rightBorderIncrementStep;
		private readonly ManualResetEvent m_suspendEvent;
		private Timer m_suspendTimer;
		private int m_rightBorder = DefaultRightBorder;

		public CallBack()
		{
			m_suspendEvent = new ManualResetEvent(true);
		}

		/// <summary>
		/// The step must be at least 1. The parameterless constructor leaves it at 0, which turns
		/// the dynamic border off.
		/// </summary>
		public CallBack(int rightBorderIncrementStep) : this()
		{
			if (rightBorderIncrementStep < 1)
			{
				throw new ArgumentOutOfRangeException("rightBorderIncrementStep");
			}
			m_rightBorderIncrementStep = rightBorderIncrementStep;
		}

		public int CurrentPercent
		{
			get
			{
				int percent = m_currentPercent;
				// Example: with step 10, after a report of 100 the border is 110, so a raw value
				// of 55 reads as 55*100/110 = 50.
				if (HasDynamicRightBorder && RightBorder > DefaultRightBorder)
				{
					percent = (m_currentPercent*DefaultRightBorder)/RightBorder;
				}
				return percent;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Func<bool> CancelMethod
		{
			get { return _cancelMethod; }
			set { _cancelMethod = value; }
		}

		/// <summary>
		/// Blocks while suspended, then asks the cancel delegate.
		/// </summary>
		public bool Cancelled
		{
			get
			{
				CheckSuspend();
				return GetIsAborted();
			}
		}

		public bool HasDynamicRightBorder
		{
			get { return m_rightBorderIncrementStep >= 1; }
		}

		public int RightBorderIncrementStep
		{
			get { return m_rightBorderIncrementStep; }
		}

		public int RightBorder
		{
			get { return m_rightBorder; }
		}

		public event EventHandler<CallBackEventArgs> PercentChange;
		public event EventHandler<TextCallBackEventArgs> TextChange;

		/// <summary>
		/// Creates a default instance for a null reference and always resets progress to zero.
		/// </summary>
		public static void InitCallBack(ref ICallBack callback)
		{
			if (callback == null)
			{
				callback = new CallBack();
			}
			callback.BeginProcess();
		}

		public static void InitCallBack(ref ICallBack callback, bool beginProcess)
		{
			if (callback == null)
			{
				callback = new CallBack();
			}
			if(beginProcess) callback.BeginProcess();
		}

		public void BeginProcess()
		{
			{
				m_currentPercent = 0;
				m_rightBorder = DefaultRightBorder;
				OnPercentChange();
			}
		}

		public void EndProcess()
		{
			{
				// Raises the event only if progress has not already reached the border.
				if (m_currentPercent < RightBorder)
				{
					m_currentPercent = RightBorder;
					OnPercentChange();
				}
			}
		}

		public void SendPercent(int percent)
		{
			{
				// Each call raises the border by one step at most, however far the percent
				// overshoots. Example: border 100, SendPercent(100) gives border 110.
				if (percent >= RightBorder && HasDynamicRightBorder)
				{
					m_rightBorder += RightBorderIncrementStep;
				}
				// Progress only moves forward. Equal or lower values are ignored and raise no
				// event.
				if (m_currentPercent < percent)
				{
					m_currentPercent = percent;
					OnPercentChange();
				}
			}
		}

		private void OnPercentChange()
		{
			// Blocking here makes every progress report pause while suspended.
			CheckSuspend();
			if (PercentChange != null)
			{
				PercentChange(this, new CallBackEventArgs(CurrentPercent));
			}
		}

		public void OnTextCallBack(object sender, TextCallBackEventArgs e)
		{
			OnTextCallBack(e.Text);
		}

		public void SendText(string text)
		{
			OnTextCallBack(text);
		}

		private void OnTextCallBack(string text)
		{
			CheckSuspend();
			if (TextChange != null)
			{
				TextChange(this, new TextCallBackEventArgs(text));
			}
		}

		public void OnCallBack(object sender, CallBackEventArgs e)
		{
			SendPercent(e.Percent);
		}

		public void Suspend()
		{
			m_suspendEvent.Reset();
			// The timer ticks immediately and then every DefaultRightBorder (100) milliseconds,
			// calling Timer_Tick.
			m_suspendTimer = new Timer(Timer_Tick, null, 0, DefaultRightBorder);
		}

		public void Resume()
		{
			if (m_suspendTimer != null)
			{
				// The check is repeated under a static lock shared by all instances, so a timer
				// tick and a direct Resume racing each other dispose the timer only once.
				lock (ms_syncObj)
				{
					if (m_suspendTimer != null)
					{
						m_suspendTimer.Dispose();
						m_suspendTimer = null;
					}
				}
			}
			m_suspendEvent.Set();
		}

		public void CheckSuspend()
		{
			m_suspendEvent.WaitOne();
		}

		/// <summary>
		/// A null delegate means the operation is never cancelled.
		/// </summary>
		private bool GetIsAborted()
		{
			return _cancelMethod != null && _cancelMethod();
		}

		private void Timer_Tick(object state)
		{
			// Releases threads blocked in CheckSuspend, so they can observe Cancelled and stop.
			if(GetIsAborted())
			{
				Resume();
			}
		}
	}
}
