/*
 * Wraps an opened form, exposed as object, that can be closed and disposed.
 */
using System;

namespace BusinessFramework.Client.Contracts.Services.Dialogs
{
    public interface IFormHandler : IDisposable
    {
        object Form { get; }

        void Close();
    }
}
