/*
 * Icon kinds with aliases: Error and Stop equal Hand (0x10), Exclamation equals Warning (0x30),
 * and Asterisk equals Information (0x40).
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs;

public enum MessageBoxIcon
{
    None = 0x00000000,
    Error = Hand,
    Hand = 0x00000010,
    Stop = Hand,
    Question = 0x00000020,
    Exclamation = Warning,
    Warning = 0x00000030,
    Asterisk = Information,
    Information = 0x00000040,
}
