namespace SolveLix.Services.Contracts.ExceptionJournal
{
    /// <summary>
    /// One entry of the exception journal.
    /// </summary>
    public interface IExceptionJournalData
    {
    }
}
