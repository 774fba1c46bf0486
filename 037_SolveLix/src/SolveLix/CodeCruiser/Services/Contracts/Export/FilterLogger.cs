using System;
using SolveLix.Common.Logging;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    /// <summary>
    /// Forwards only entries whose severity is among the allowed flags, and passes Init through
    /// unchanged.
    /// </summary>
    public sealed class FilterLogger : ITreeViewLogger
    {
        private readonly ITreeViewLogger _logger;
        private readonly LogSeverity _showSeverity;

        /// <summary>
        /// Initializes new instance of the <see cref="FilterLogger"/> class using specified supplementary <see cref="ITreeViewLogger"/> instance.
        /// </summary>
        /// <param name="treeViewLogger">The <see cref="ITreeViewLogger"/> to use as a surrogate for outputting
        /// logged messages.</param>
        /// <param name="showSeverity">Flags indicating severity of messages to log.</param>
        public FilterLogger(ITreeViewLogger treeViewLogger, LogSeverity showSeverity = LogSeverity.All)
        {
            _logger = treeViewLogger;
            // None is treated as "no filter" and widened to All, since a None mask would block
            // every entry.
            _showSeverity = showSeverity == LogSeverity.None ? LogSeverity.All : showSeverity;
        }

        #region ITreeViewLogger Implementation

        public void Init()
        {
            _logger.Init();
        }

        public void Add(LogSeverity severity, string objectName, string componentName, string message, ITreeItemModel data = null)
        {
            // HasFlag is true when every bit of severity is in the mask, so a combined severity
            // passes only if all its bits are allowed.
            if (_showSeverity.HasFlag(severity)) _logger.Add(severity, objectName, componentName, message, data);
        }

        #endregion
    }
}
