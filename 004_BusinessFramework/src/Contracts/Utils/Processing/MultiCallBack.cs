/*
 * Broadcasts lifecycle, percent and text calls, in array order, to every callback passed in. The
 * first callback also serves as the wrapped instance, so events, CurrentPercent, the border,
 * Suspend, Resume and CheckSuspend reflect only that one.
 */
using System;

namespace BusinessFramework.Contracts.Utils.Processing
{
	public sealed class MultiCallBack : ClassWithCallBack
	{
		private readonly ICallBack[] m_callbacks;
		
		/// <summary>
		/// A null array throws NullReferenceException here. An empty array throws ArgumentException
		/// only after the base constructor has already built a default CallBack.
		/// </summary>
		public MultiCallBack(params ICallBack[] callbacks) : base(callbacks.Length > 0 ? callbacks[0] : null)
		{
			if (callbacks.Length == 0)
			{
				throw new ArgumentException("Can't be empty", "callbacks");
			}
			m_callbacks = callbacks;
		}
		
		public override void BeginProcess()
		{
			for (int i = 0; i < m_callbacks.Length; i++)
			{
				m_callbacks[i].BeginProcess();
			}
		}

		public override void EndProcess()
		{
			for (int i = 0; i < m_callbacks.Length; i++)
			{
				m_callbacks[i].EndProcess();
			}
		}

		public override void OnCallBack(object sender, CallBackEventArgs e)
		{
			for (int i = 0; i < m_callbacks.Length; i++)
			{
				m_callbacks[i].OnCallBack(sender, e);
			}
		}

		public override void SendPercent(int percent)
		{
			for (int i = 0; i < m_callbacks.Length; i++)
			{
				m_callbacks[i].SendPercent(percent);
			}
		}

		public override void SendText(string text)
		{
			for (int i = 0; i < m_callbacks.Length; i++)
			{
				m_callbacks[i].SendText(text);
			}
		}

		public override bool Cancelled
		{
			get
			{
				bool cancelled = false;
				// Reads every callback even after one returns true, so each may block while
				// suspended. The result is true if any callback is cancelled.
				for (int i = 0; i < m_callbacks.Length; i++)
				{
					ICallBack callback = m_callbacks[i];
					cancelled |= callback.Cancelled;
				}
				return cancelled;
			}
		}
	}
}
