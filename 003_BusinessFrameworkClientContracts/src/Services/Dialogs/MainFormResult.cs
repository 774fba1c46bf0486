/*
 * How the main form ended: Exit is 0 and the default, and Logout is 1.
 */
namespace BusinessFramework.Client.Contracts.Services.Dialogs
{
    public enum MainFormResult
    {
        Exit,
        Logout
    }
}
