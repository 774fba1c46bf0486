using System;

namespace SolveLix.Common.Logging
{
	/// <summary>
	/// Represents the severity levels of <see cref="ILogger" /> messages. The more severe (highest number), the more critical the message.
	/// Each level is one bit, so a set of levels can be used as a filter mask.
	/// </summary>
	[Flags]
	public enum LogSeverity
    {
        None = 0,

        /// <summary>
		/// The logging level is set to display all tracing activity that is logged through the ILogger interface.
		/// </summary>
		Trace = 1,

        Performance = 2,

        /// <summary>
		/// The logging level is set to log only Debug, Information, Warning, Error and Fatal messages.
		/// </summary>
		Debug = 4,

        /// <summary>
		/// The logging level is set to log only Information, Warning, Error and Fatal messages.
		/// </summary>
		Information = 8,

        Info = Information,

        Notice = 16,

        /// <summary>
		/// The logging level is set to log only Warning, Error and Fatal messages.
		/// </summary>
		Warning = 32,

        /// <summary>
		/// The logging level is set to log only Error and Fatal messages.
		/// </summary>
		Error = 64,

        /// <summary>
		/// The logging level is set to log only Fatal messages.
		/// </summary>
		Fatal = 128,

        All = 0xFF,
    }

    /// <summary>
	/// Defines an interface for components responsible for writing log messages.
	/// </summary>
	public interface ILogger : IDisposable
    {
		/// <summary>
		/// Writes the specified message to the logging output stream.
		/// </summary>
		/// <param name="message">A <see cref="LoggerMessage" /> value that represents the message to write to the log stream.</param>
		void Write(LoggerMessage message);

		/// <summary>
		/// Writes a message to the logging output stream.
		/// </summary>
		/// <param name="severity">The severity level of the message.</param>
		/// <param name="message">The logging message.</param>
		/// <param name="additionalInfo">Any additional information or context for the message. May be null.</param>
		void Write(LogSeverity severity, string message, string additionalInfo = null);
	}

    /// <summary>
	/// Provides a base class that can be used for developing concrete <see cref="ILogger" /> implementations.
	/// </summary>
	public abstract class BaseLogger : ILogger
    {
		/// <summary>
		/// When overridden by a derived class, writes the specified message to the logging stream.
		/// </summary>
		/// <param name="message">A <see cref="LoggerMessage" /> value that represents the message to write to the log stream.</param>
		/// <remarks>
		/// Implementors needs to handle any exceptions that may occur while writing to their logging backing store.
		/// </remarks>
		public abstract void Write(LoggerMessage message);

		/// <summary>
		/// Writes a message to the logging output stream.
		/// </summary>
		/// <param name="severity">The severity level of the message.</param>
		/// <param name="message">The logging message.</param>
		/// <param name="additionalInfo">Any additional information or context for the message. May be null.</param>
		/// <remarks>
		/// Implementors needs to handle any exceptions that may occur while writing to their logging backing store.
		/// </remarks>
		public void Write(LogSeverity severity, string message, string additionalInfo = null) => Write(new LoggerMessage(severity, message, additionalInfo));

        /// <summary>
		/// When overridden by a derived class, disposes the resources used by the object.
		/// </summary>
		/// <remarks>
		/// Implementors need to be certain to free any unmanaged resources held by the instance.
		/// </remarks>
		public abstract void Dispose();
    }
}
