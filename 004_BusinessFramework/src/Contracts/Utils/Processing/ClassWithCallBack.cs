/*
 * Base class that implements ICallBack by forwarding every member to a wrapped ICallBack, so a
 * worker object can itself be passed wherever a callback is expected. Event subscriptions attach
 * directly to the wrapped instance, so handlers receive that instance, not this object, as sender.
 * BeginProcess, EndProcess, SendPercent, SendText, OnCallBack and Cancelled are virtual, so
 * subclasses can fan them out to several targets.
 */
using System;

namespace BusinessFramework.Contracts.Utils.Processing
{
	public abstract class ClassWithCallBack : IClassWithCallBack, ICallBack
	{
		private readonly ICallBack _callback;

		public event EventHandler<CallBackEventArgs> PercentChange
		{
			add { _callback.PercentChange += value; }
			remove { _callback.PercentChange -= value; }
		}

		public event EventHandler<TextCallBackEventArgs> TextChange
		{
			add { _callback.TextChange += value; }
			remove { _callback.TextChange -= value; }
		}

		protected ClassWithCallBack(ICallBack callBack)
		{
			// A null argument gets a private CallBack with a fixed border and no cancel delegate.
			_callback = callBack ?? new CallBack();
		}

		public ICallBack CallBack
		{
			get { return _callback; }
		}

		public Func<bool> CancelMethod
		{
			get { return _callback.CancelMethod; }
			set { _callback.CancelMethod = value; }
		}

		public virtual bool Cancelled
		{
			get { return _callback.Cancelled; }
		}

		public int CurrentPercent
		{
			get { return _callback.CurrentPercent; }
		}

		public int RightBorder
		{
			get { return _callback.RightBorder; }
		}

		public int RightBorderIncrementStep
		{
			get { return _callback.RightBorderIncrementStep; }
		}

		public bool HasDynamicRightBorder
		{
			get { return _callback.HasDynamicRightBorder; }
		}

		public virtual void BeginProcess()
		{
			_callback.BeginProcess();
		}

		public virtual void EndProcess()
		{
			_callback.EndProcess();
		}

		public virtual void SendPercent(int percent)
		{
			_callback.SendPercent(percent);
		}

		public void OnTextCallBack(object sender, TextCallBackEventArgs e)
		{
			// This method is not virtual and calls the wrapped SendText directly, so overrides of
			// SendText are bypassed.
			_callback.SendText(e.Text);
		}

		public virtual void SendText(string text)
		{
			_callback.SendText(text);
		}

		public virtual void OnCallBack(object sender, CallBackEventArgs e)
		{
			_callback.OnCallBack(sender, e);
		}

		public void Resume()
		{
			_callback.Resume();
		}

		public void Suspend()
		{
			_callback.Suspend();
		}

		public void CheckSuspend()
		{
			_callback.CheckSuspend();
		}
	}
}
