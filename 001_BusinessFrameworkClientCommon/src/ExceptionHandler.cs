/*
 * Routes an exception to one of three outcomes: an information exception is shown to the user as
 * such, a lost session makes the workspace exit, and anything else is logged and shown as an error
 * with a message.
 */
using System;
using System.Net.Http;
using BusinessFramework.Client.Common.Properties;
using BusinessFramework.Client.Contracts;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Exceptions;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Contracts;
using Microsoft.Extensions.Logging;

namespace BusinessFramework.Client.Common
{
	public class ExceptionHandler : IExceptionHandler
	{
		public ExceptionHandler(IMessageBoxService messageBoxService, ILogger<ExceptionHandler> logger, IHttpClientFactory clientFactory)
		{
			MessageBoxService = messageBoxService;
			Logger = logger;
		}

		private IMessageBoxService MessageBoxService { get; set; }

		private ILogger<ExceptionHandler> Logger { get; set; }

		/// <summary>
		/// Set by assignment rather than through the constructor; it must be assigned before a
		/// session-lost exception is handled, or the Exit call throws NullReferenceException.
		/// </summary>
		public IWorkspaceService WorkspaceService { get; set; }

		public void HandleException(Exception exc, string message)
		{
			// Checked first, so an information exception is never logged or treated as a lost
			// session.
			if (TryHandleInformationException(exc))
			{
				return;
			}

			if (exc.IsSessionLost())
			{
				WorkspaceService.Exit(exc);
				return;
			}

			// A null message falls back to the generic text; the update and delete handlers below
			// supply their own.
			message = message ?? Resources.UnhandledException;
			Logger.LogError(exc, message);
			MessageBoxService.ShowError(message, null, exc, true);
		}

		public void HandleException(Exception exc)
		{
			HandleException(exc, Resources.UnhandledException);
		}

		private bool TryHandleInformationException(Exception exc)
		{
			if (exc is InformationException informationException)
			{
				informationException.ShowInformationMessage(MessageBoxService);
				return true;
			}

			return false;
		}

		private bool TryHandleCommunicationException(Exception exc)
		{
			if (exc is CommunicationException communicationException)
			{
				MessageBoxService.ShowError(communicationException.Message, null, communicationException.InnerException, true);
				return true;
			}

			return false;
		}

		public void HandleUpdateObjectException(Exception exc)
		{
			HandleException(exc, Resources.UpdateObjectFailed);
		}

		public void HandleDeleteObjectException(Exception exc)
		{
			HandleException(exc, Resources.DeleteObjectFailed);
		}
	}
}
