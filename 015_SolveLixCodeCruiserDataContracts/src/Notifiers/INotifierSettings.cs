/*
 * Notifier settings that report their kind and can be cloned.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Notifiers
{
    public interface INotifierSettings
    {
        NotifierType Type { get; }

        INotifierSettings Clone();
    }
}
