/*
 * Provides a framework ILogger built around an ITrace passed in at construction, and exposes a log
 * stream that accepts writes without storing them.
 */
using System;
using BusinessFramework.Contracts;
using SolveLix.Common.Logging;
using System.Diagnostics;
using System.IO;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
    internal class RemoteExportTraceLogger : BusinessFramework.Contracts.ILogger
    {
        private readonly ITrace _trace;

        public RemoteExportTraceLogger(ITrace trace)
        {
            _trace = trace;
        }

        public void Write(TraceEventType traceEventType, Exception exc, string message, params object[] args)
        {
        }

        /// <summary>
        /// Stream.Null is a non-null stream: writes succeed and reads return zero bytes.
        /// </summary>
        public Stream OpenLogStream()
        {
            return Stream.Null;
        }
    }
}
