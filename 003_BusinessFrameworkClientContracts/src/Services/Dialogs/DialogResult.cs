/*
 * Outcomes a dialog returns; None is 0, so it is also the enum's default value.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs
{
    public enum DialogResult
    {
        None = 0,
        OK = 1,
        Cancel = 2,
        Abort = 3,
        Retry = 4,
        Ignore = 5,
        Yes = 6,
        No = 7
    }
}
