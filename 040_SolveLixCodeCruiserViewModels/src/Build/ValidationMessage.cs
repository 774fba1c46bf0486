using SolveLix.CodeCruiser.ViewModels.Contracts;
using SolveLix.Common.Logging;
using SolveLix.Data.Contracts;
using System;

namespace SolveLix.CodeCruiser.ViewModels.Build
{
    /// <summary>
    /// Represents a single validation or log entry emitted during a build/export
    /// operation. Carries the severity, originating object/component names,
    /// message text and optionally a reference to the data item that triggered
    /// it (used for navigation back from the validation panel).
    /// </summary>
    public sealed class ValidationMessage
    {
        /// <summary>
        /// Only stores the values given; any argument may be null, and a null data leaves the
        /// message with nothing to navigate to.
        /// </summary>
        public ValidationMessage(LogSeverity severity, string objectName, string componentName, string message, ITreeItemModel data)
        {
            Severity = severity;
            ObjectName = objectName;
            ComponentName = componentName;
            Message = message;
            Data = data;
        }

        /// <summary>
        /// None yields no icon at all. Any other value outside the three single severities,
        /// including a combined flag value, throws.
        /// </summary>
        public string IconName
        {
            get
            {
                string name = null;
                switch (Severity)
                {
                    case LogSeverity.None:
                        return null;
                    case LogSeverity.Information:
                        name = "information";
                        break;
                    case LogSeverity.Warning:
                        name = "warning";
                        break;
                    case LogSeverity.Error:
                        name = "error";
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // The icon name is looked up within the validation image group, not used as a file
                // name directly.
                return ImageGroups.Validation.GetFullName(name);
            }
        }

        public LogSeverity Severity { get; private set; }

        public string ObjectName { get; private set; }

        public string ComponentName { get; private set; }

        public string Message { get; private set; }

        public ITreeItemModel Data { get; private set; }
    }
}
