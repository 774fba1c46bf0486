/*
 * Chooses the sender on each call. SMTP is used when its Enabled flag is true at that moment,
 * otherwise MAPI. All arguments are passed on unchanged, and the chosen sender's result is
 * returned.
 */
using BusinessFramework.Client.Contracts.Services.MailNotifier;

namespace BusinessFramework.Client.Common.Services.MailNotifier
{
	/// <summary>
	/// Sends through SMTP when it is configured, otherwise through the user's mail program (MAPI).
	/// </summary>
	public sealed class MailNotifierSwitcherService : IMailNotifierService
	{
		public MailNotifierSwitcherService(ISMTPMailNotifierService smtpMailNotifierService, IMAPIMailNotifierService mapiMailNotifierService)
		{
			SmtpMailNotifierService = smtpMailNotifierService;
			MapiMailNotifierService = mapiMailNotifierService;
		}

		private ISMTPMailNotifierService SmtpMailNotifierService { get; }
		private IMAPIMailNotifierService MapiMailNotifierService { get; }

		public bool SendMail(string subject, string message, string attachmentPath = null, string[] recipients = null, string[] ccRecipients = null)
		{
			// Enabled is read on every send, so a settings change takes effect without rebuilding
			// this service.
			IMailNotifierService notifier = SmtpMailNotifierService.Enabled ? SmtpMailNotifierService : MapiMailNotifierService;
			return notifier.SendMail(subject, message, attachmentPath, recipients, ccRecipients);
		}
	}
}
