namespace SolveLix.Services.Contracts.ExceptionJournal
{
    /// <summary>
    /// The exception log that keeps the recorded exceptions as journal entries.
    /// </summary>
    public interface IExceptionJournalService : IExceptionLogService
    {
    }
}
