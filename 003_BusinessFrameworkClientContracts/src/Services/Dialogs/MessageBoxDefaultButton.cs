/*
 * The preselected button; Button1 is 0 and so it is the enum's default.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs;

public enum MessageBoxDefaultButton
{
    Button1 = 0,
    Button2 = 0x00000100,
    Button3 = 0x00000200,
}
