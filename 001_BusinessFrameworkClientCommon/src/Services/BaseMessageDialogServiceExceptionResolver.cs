/*
 * Turns an exception into data for a message dialog: a null exception yields default data, and any
 * other exception yields its full text as details with the send-report button enabled.
 */
using System;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Contracts.Utils;

namespace BusinessFramework.Client.Common.Services
{
	public abstract class BaseMessageDialogServiceExceptionResolver : IMessageDialogServiceExceptionResolver
	{
		public virtual MessageDialogServiceExceptionData Resolve(Exception exc)
		{
			if (exc == null)
			{
				return new MessageDialogServiceExceptionData();
			}

			return new MessageDialogServiceExceptionData
			{
				Details = StringHelper.ExceptionToString(exc), 
				ShowSendReportButton = true
			};
		}
	}
}
