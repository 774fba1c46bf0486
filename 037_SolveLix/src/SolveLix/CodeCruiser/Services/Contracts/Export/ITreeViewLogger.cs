/*
 * Records log entries with a severity, object and component names and a message; tree item data is
 * optional.
 */
using SolveLix.Common.Logging;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Services.Contracts.Export
{
    public interface ITreeViewLogger
    {
        void Init();
        void Add(LogSeverity severity, string objectName, string componentName, string message, ITreeItemModel? data = null);
    }
}
