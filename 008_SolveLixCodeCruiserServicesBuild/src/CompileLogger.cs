/*
 * Forwards MSBuild build events to an application logger. Initialize subscribes one handler per
 * event type, and each handler turns its event into a severity, a message and an optional location
 * text. Errors and warnings carry file and position, ordinary messages are filtered by importance
 * against this logger's Verbosity, and project start and finish messages are always written.
 * Task-start events are subscribed but produce no output.
 */
using Microsoft.Build.Framework;
using Microsoft.Build.Utilities;

namespace SolveLix.CodeCruiser.Services.Build
{
    using Common.Logging;

    public sealed class CompileLogger : Logger
    {
        private readonly ILogger _logger;
        
        // Constructors

        public CompileLogger(ILogger logger)
        {
            _logger = logger;
        }
        
        // Private properties

        private ILogger Logger
        {
            get { return _logger; }
        }
        
        // Public methods

        public override void Initialize(IEventSource eventSource)
        {
            // With a null source nothing is subscribed, so the logger stays silent for the whole
            // build.
            if (eventSource != null)
            {
                eventSource.ProjectStarted += EventSourceProjectStarted;
                eventSource.TaskStarted += EventSourceTaskStarted;
                eventSource.MessageRaised += EventSourceMessageRaised;
                eventSource.WarningRaised += EventSourceWarningRaised;
                eventSource.ErrorRaised += EventSourceErrorRaised;
                eventSource.ProjectFinished += EventSourceProjectFinished;
            }
        }
        
        // Private methods

        private void EventSourceErrorRaised(object sender, BuildErrorEventArgs e)
        {
            Logger.Write(LogSeverity.Error, e.Message, string.Format("Error {0}({1},{2})", e.File, e.LineNumber, e.ColumnNumber));
        }

        private void EventSourceWarningRaised(object sender, BuildWarningEventArgs e)
        {
            Logger.Write(LogSeverity.Warning, e.Message, string.Format("Warning {0}({1},{2})", e.File, e.LineNumber, e.ColumnNumber));
        }

        private void EventSourceMessageRaised(object sender, BuildMessageEventArgs e)
        {
            // Each importance needs its own minimum verbosity: High needs Minimal, Normal needs
            // Normal and Low needs Detailed. With Verbosity set to Minimal, as MsBuildService
            // does, only high-importance messages get through.
            if ((e.Importance == MessageImportance.High && IsVerbosityAtLeast(LoggerVerbosity.Minimal)) ||
                (e.Importance == MessageImportance.Normal && IsVerbosityAtLeast(LoggerVerbosity.Normal)) ||
                (e.Importance == MessageImportance.Low && IsVerbosityAtLeast(LoggerVerbosity.Detailed)))
            {
                Logger.Write(LogSeverity.Info, e.Message, null);
            }
        }

        /// <summary>
        /// Subscribed in Initialize but left empty, so task starts are dropped.
        /// </summary>
        private void EventSourceTaskStarted(object sender, TaskStartedEventArgs e)
        {
        }

        private void EventSourceProjectStarted(object sender, ProjectStartedEventArgs e)
        {
            Logger.Write(LogSeverity.Info, e.Message, null);
        }

        private void EventSourceProjectFinished(object sender, ProjectFinishedEventArgs e)
        {
            Logger.Write(LogSeverity.Info, e.Message, null);
        }
    }
}
