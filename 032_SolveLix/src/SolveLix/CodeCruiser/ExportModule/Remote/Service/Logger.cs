/*
 * Adapts the framework's BaseLogger to the injected IMessageService. Write maps each
 * TraceEventType to one of the service's four severity calls, and OpenLogStream returns null, so
 * this logger supplies no log stream.
 */
using System;
using System.Diagnostics;
using System.IO;
using BusinessFramework.Contracts;
using SolveLix.Services.Contracts;
using BaseLogger = BusinessFramework.Contracts.BaseLogger;

namespace SolveLix.CodeCruiser.ExportModule.Remote.Service
{
    internal sealed class Logger: BaseLogger
    {
        public Logger(IMessageService messageService)
        {
            MessageService = messageService;
        }
       
        #region IMessageService
        private IMessageService MessageService { get; }    
        #endregion

        /// <summary>
        /// Critical folds into Error, and the activity-tracing types (Start, Stop, Suspend, Resume,
        /// Transfer) fold into Info, so the service only ever sees four levels. A value outside the
        /// enum, such as (TraceEventType)3, matches no case, reaches default and throws rather than
        /// being dropped.
        /// </summary>
        protected override void Write(TraceEventType traceEventType, string message)
        {
            switch (traceEventType)
            {
                case TraceEventType.Critical:
                case TraceEventType.Error:
                    MessageService.Error(message);
                    break;

                case TraceEventType.Warning:
                    MessageService.Warn(message);
                    break;

                case TraceEventType.Verbose:
                    MessageService.Debug(message);
                    break;

                case TraceEventType.Information:
                case TraceEventType.Start:
                case TraceEventType.Stop:
                case TraceEventType.Suspend:
                case TraceEventType.Resume:
                case TraceEventType.Transfer:
                    MessageService.Info(message);
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(traceEventType), traceEventType, null);
            }
        }

        public override Stream OpenLogStream()
        {
            return null;
        }
    }
}
