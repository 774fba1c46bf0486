namespace SolveLix.Services.Contracts.ExceptionJournal
{
    /// <summary>
    /// The user, machine and version an exception journal entry was recorded in.
    /// </summary>
    public interface IWorkingSession
    {
    }
}
