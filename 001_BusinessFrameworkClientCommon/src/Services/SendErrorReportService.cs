/*
 * Mails an error report through the injected mail notifier, optionally gzipping the text into a
 * temporary file that is attached and then deleted. The outcome is shown to the user through the
 * message box service and also returned.
 */
using System;
using System.IO;
using System.IO.Compression;
using BusinessFramework.Client.Common.Properties;
using BusinessFramework.Client.Contracts.Services;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Client.Contracts.Services.MailNotifier;

namespace BusinessFramework.Client.Common.Services
{
    public sealed class SendErrorReportService : ISendErrorReportService
    {
        public SendErrorReportService(IMailNotifierService mailNotifierService, IMessageBoxService messageBoxService)
        {
            MailNotifierService = mailNotifierService;
            MessageBoxService = messageBoxService;
        }

        public IMailNotifierService MailNotifierService { get; set; }

        public IMessageBoxService MessageBoxService { get; set; }

        public bool Send(string report, bool asAttach = true)
        {
            string fileFullname = null;
            try
            {
                // The mail body is always the full report, even when the compressed file is
                // attached as well.
                var message = report;
                if (asAttach)
                {
                    try
                    {
                        // The name has local time to the minute on a 12-hour clock, so 2:05 AM and
                        // 2:05 PM both give "02_05"; a report in the same minute overwrites the
                        // older file.
                        fileFullname = Path.Combine(Path.GetTempPath(),
                          string.Format("log_{0:yyyy-MM-dd hh_mm}.gz", DateTime.Now));
                        // Disposing the writer closes the gzip stream and the file, so the archive
                        // is complete before it is mailed.
                        using (var stream = new GZipStream(File.Create(fileFullname), CompressionMode.Compress))
                        using (var writer = new StreamWriter(stream))
                        {
                            writer.Write(report);
                        }
                    }
                    catch
                    {
                        // A failure to build or write the file just sends the report without an attachment.
                        fileFullname = null;
                    }
                }
                // The attachment path is null when asAttach is false or the file could not be
                // written.
                var result = MailNotifierService.SendMail("Error Report", message, fileFullname);
                if (result)
                {
                    MessageBoxService.ShowInformation(Resources.ErrorReportSent);
                }
                else
                {
                    MessageBoxService.ShowError(Resources.ErrorSendingErrorReport);
                }
                return result;
            }
            finally
            {
                // Runs whether the send succeeded, failed or threw; delete errors are swallowed so
                // they never replace the result or the original exception.
                try
                {
                    if (fileFullname != null)
                    {
                        File.Delete(fileFullname);
                    }
                }
                catch {}
            }
        }
    }
}
