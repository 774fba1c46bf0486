/*
 * Merges several loggers into one that forwards each message to every one of them, in array order,
 * and disposes them together. Combine drops null entries and returns null if none remain. It
 * returns the single remaining logger as is, and builds an aggregate only for two or more.
 */
using System.Linq;

namespace SolveLix.Common.Logging
{
	/// <summary>
	/// Composite implementation of the <see cref="ILogger"/> interface that forwards all messages to multiple underlying <see cref="ILogger"/> instances.
	/// </summary>
	public sealed class AggregateLogger : BaseLogger
	{
		#region Fields

		private ILogger[] _loggers;

		#endregion

		#region Methods

		public static ILogger Combine(params ILogger[] loggers)
		{
			// Preconditions
			if (loggers == null)
			{
				return null;
			}

			loggers = loggers.Where(t => t != null).ToArray();
			if (loggers.Length == 0)
			{
				return null;
			}

			if (loggers.Length == 1)
			{
				return loggers[0];
			}

			return new AggregateLogger(loggers);
		}

		#endregion

		#region Constructors

		private AggregateLogger(params ILogger[] loggers)
        {
			_loggers = loggers; 
        }

		#endregion

		#region ILogger

		public override void Write(LoggerMessage message)
		{
			foreach (var t in _loggers)
				t.Write(message);
		}

		#endregion

		#region IDisposable

		public override void Dispose()
		{
			if (_loggers != null)
				foreach (var t in _loggers)
					t.Dispose();
			// Clearing the field lets a repeated Dispose skip the inner loggers instead of
			// disposing them twice.
			_loggers = null;
		}

		#endregion
	}
}
