using System;

namespace SolveLix.Services.Contracts.ExceptionJournal
{
    /// <summary>
    /// A node of the tree that shows an exception and its inner exceptions.
    /// </summary>
    public interface IExceptionTreeNode
    {
        void AddException(Exception exception);
    }
}
