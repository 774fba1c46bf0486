using System;
using System.Runtime.CompilerServices;

namespace SolveLix.Services.Contracts.ExceptionJournal
{
    /// <summary>
    /// Records exceptions together with the place they were caught.
    /// </summary>
    public interface IExceptionLogService
    {
        /// <summary>
        /// Records the exception and shows its message to the user. The caller info is filled in
        /// by the compiler at the call site.
        /// </summary>
        void WriteAndShow<T>(
            T exception,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string sourceFilePath = "",
            [CallerLineNumber] int sourceLineNumber = 0) where T : Exception;
    }
}
