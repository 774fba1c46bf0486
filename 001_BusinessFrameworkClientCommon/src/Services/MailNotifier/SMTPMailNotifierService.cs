/*
 * Builds a MailMessage from the current session settings and sends it with SmtpClient. Every
 * setting is read through Setting<T> at the moment it is used, so changes apply on the next call.
 * The method returns false when SMTP is off, when no To address remains, or when sending raises
 * SmtpException.
 */
using System.Linq;
using System.Net;
using System.Net.Mail;
using BusinessFramework.Client.Contracts.Services.MailNotifier;
using BusinessFramework.Client.Contracts.Services.Settings;

namespace BusinessFramework.Client.Common.Services.MailNotifier
{
	/// <summary>
	/// Sends mail through the SMTP server named in the session settings (CommonSettings.Smtp*); without
	/// recipients it writes to the MailRecipients setting (addresses separated by ';').
	/// </summary>
	public sealed class SMTPMailNotifierService : ISMTPMailNotifierService
	{
		public SMTPMailNotifierService(ISessionSettingsService settingsService)
		{
			SettingsService = settingsService;
		}

		private ISessionSettingsService SettingsService { get; }

		public bool Enabled => Setting<bool>(CommonSettings.SmtpNotificationsEnabled) && !string.IsNullOrWhiteSpace(Setting<string>(CommonSettings.SmtpHost));

		public bool SendMail(string subject, string message, string attachmentPath = null, string[] recipients = null, string[] ccRecipients = null)
		{
			if (!Enabled)
			{
				return false;
			}

			using var mail = new MailMessage { From = new MailAddress(Setting<string>(CommonSettings.SmtpSenderAddress)), Subject = subject, Body = message };
			// Explicit recipients take priority. Otherwise MailRecipients is split on ';', blank
			// entries are skipped and the rest are trimmed. For example, " x ; ;y" gives x and y.
			foreach (var recipient in recipients ?? Setting<string>(CommonSettings.MailRecipients)?.Split(';') ?? new string[0])
			{
				if (!string.IsNullOrWhiteSpace(recipient)) mail.To.Add(recipient.Trim());
			}
			foreach (var recipient in ccRecipients ?? new string[0])
			{
				mail.CC.Add(recipient);
			}
			if (attachmentPath != null && System.IO.File.Exists(attachmentPath))
			{
				mail.Attachments.Add(new Attachment(attachmentPath));
			}
			// Messages with only Cc recipients are refused, because at least one To address is
			// required.
			if (!mail.To.Any())
			{
				return false;
			}

			var port = Setting<int>(CommonSettings.SmtpPort);
			// A port of zero or less falls back to 25, the standard SMTP port.
			using var client = new SmtpClient(Setting<string>(CommonSettings.SmtpHost), port > 0 ? port : 25);
			var userName = Setting<string>(CommonSettings.SmtpUserName);
			if (!string.IsNullOrEmpty(userName))
			{
				client.Credentials = new NetworkCredential(userName, Setting<string>(CommonSettings.SmtpUserPassword));
			}

			try
			{
				client.Send(mail);
				return true;
			}
			catch (SmtpException)
			{
				return false;
			}
		}

		private T Setting<T>(string name)
		{
			return SettingsService.Current.GetValue<T>(name);
		}
	}
}
