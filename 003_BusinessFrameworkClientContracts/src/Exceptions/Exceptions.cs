using System;
using System.Net;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Contracts.Exceptions
{
    /// <summary>
    /// A refusal meant for the user, shown as an information message rather than an error.
    /// </summary>
    public class InformationException(string message) : Exception(message)
    {
        public void ShowInformationMessage(IMessageBoxService messageBoxService)
        {
            messageBoxService.ShowInformation(Message);
        }
    }

    /// <summary>
    /// The object is locked by another operation or user.
    /// </summary>
    public class ObjectIsLockedException(string message) : Exception(message)
    {
        public string GetSimpleInformationMessage() => Message;
    }

    /// <summary>
    /// The server answered 403 Forbidden.
    /// </summary>
    public class ForbiddenException(string message) : Exception(message)
    {
    }

    public static class ExceptionExtensions
    {
        /// <summary>
        /// True when the server refused the session (401) anywhere in the exception chain.
        /// </summary>
        public static bool IsSessionLost(this Exception exception)
        {
            if (exception is AggregateException aggregate)
            {
                foreach (var inner in aggregate.InnerExceptions)
                {
                    if (inner.IsSessionLost())
                        return true;
                }
                return false;
            }
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is CommunicationException { StatusCode: HttpStatusCode.Unauthorized })
                    return true;
            }
            return false;
        }
    }
}
