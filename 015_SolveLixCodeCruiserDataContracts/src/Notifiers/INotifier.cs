/*
 * A notifier tree item that is also a code object and exposes its settings and kind.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Notifiers
{
    public interface INotifier : ITreeItemModel, ICodeObject
    {
        INotifierSettings Settings { get; }

        NotifierType Type { get; }
    }
}
