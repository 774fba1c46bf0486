namespace BusinessFramework.Client.Contracts.Actions
{
    /// <summary>
    /// The screen action that was invoked, handed to the command that executes it.
    /// </summary>
    public sealed class ScreenActionCommand
    {
    }
}
