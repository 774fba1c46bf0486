/*
 * Base for loggers. A subclass supplies the raw write of a finished string and a stream over the
 * stored log. The public Write formats the message, appends any exception text and hands the
 * result to that raw write.
 */
using System;
using System.Diagnostics;
using System.IO;
using BusinessFramework.Contracts.Utils;

namespace BusinessFramework.Contracts
{
	public abstract class BaseLogger : ILogger
	{
		protected abstract void Write(TraceEventType traceEventType, string message);

		public abstract Stream OpenLogStream();

		/// <summary>
		/// Any exception from formatting or writing is swallowed, so a bad format string or a
		/// failing sink drops the entry instead of throwing back into the caller.
		/// </summary>
		public virtual void Write(TraceEventType traceEventType, Exception exc, string message, params object[] args)
		{
			try
			{
				string messageStr = GetResultMessage(exc, message, args);
				Write(traceEventType, messageStr);
			}
			catch (Exception)
			{
				// предотвращаем зацикливание, так как произошел traceEvent будет совпадать с действиями по обработке ошибки, которые приведут к вызову баг-репорта и логирования
			}
		}

		protected virtual string GetResultMessage(Exception exc, string message, object[] args)
		{
			string messageStr;

			// Without args the message is used as is, so braces need no escaping. With args,
			// string.Format applies and mismatched placeholders throw.
			if (args != null && args.Length > 0)
			{
				messageStr = string.Format(message, args);
			}
			else
			{
				messageStr = message;
			}

			if (exc != null)
			{
				messageStr = messageStr + Environment.NewLine + StringHelper.ExceptionToString(exc);
			}

			return messageStr;
		}
	}
}
