/*
 * Contract, tagged with the scoped lifetime, that sends mail with a subject and message and
 * returns a bool; the attachment path, recipients and CC lists are optional and default to null.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.MailNotifier;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface IMailNotifierService
{
    bool SendMail(string subject, string message, string attachmentPath = null, string[] recipients = null, string[] ccRecipients = null);
}
