using System;

namespace SolveLix.Services.Contracts.ExceptionJournal
{
    /// <summary>
    /// Records and shows nothing; for code that runs without the desktop's exception journal.
    /// </summary>
    public sealed class EmptyExceptionLogService : IExceptionLogService
    {
        public static readonly EmptyExceptionLogService Instance = new EmptyExceptionLogService();

        private EmptyExceptionLogService()
        {
        }

        public void WriteAndShow<T>(T exception, string memberName = "", string sourceFilePath = "", int sourceLineNumber = 0) where T : Exception
        {
        }
    }
}
