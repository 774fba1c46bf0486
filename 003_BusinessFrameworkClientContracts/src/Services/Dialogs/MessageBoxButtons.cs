/*
 * Sets of message box buttons, numbered 0 to 5, with OK as the default; the numbers match the
 * Windows Forms MessageBoxButtons values.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs;

public enum MessageBoxButtons
{
    OK = 0x00000000,
    OKCancel = 0x00000001,
    AbortRetryIgnore = 0x00000002,
    YesNoCancel = 0x00000003,
    YesNo = 0x00000004,
    RetryCancel = 0x00000005,
}
