/*
 * Event data holding a progress percent. CallBack raises it with CurrentPercent, and OnCallBack
 * handlers read Percent from it.
 */
using System;

namespace BusinessFramework.Contracts.Utils.Processing
{
	[Serializable]
	public class CallBackEventArgs : EventArgs
	{
		private int m_percent;

		public CallBackEventArgs(int percent)
		{
			m_percent = percent;
		}

		public int Percent
		{
			get { return m_percent; }
			set { m_percent = value; }
		}
	}
}
