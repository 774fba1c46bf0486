/*
 * Contract for writing log entries at a trace level with an optional exception and format
 * arguments, and for opening the stored log as a stream.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace BusinessFramework.Contracts
{
	public interface ILogger
	{
		void Write(TraceEventType traceEventType, Exception exc, string message, params object[] args);
		Stream OpenLogStream();
	}
}
