/*
 * Notifier kinds; Custom is zero, so it is the default.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Notifiers
{
    public enum NotifierType
    {
        Custom = 0,

        Email,

        Sms
    }
}
