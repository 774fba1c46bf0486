/*
 * Mail notifier contract that adds a read-only Enabled flag to the inherited SendMail.
 */
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Services.MailNotifier;

[ResolveDependency(lifetime: ResolveDependencyLifetime.ResolveDependencyScoped)]
public interface ISMTPMailNotifierService : IMailNotifierService
{
    bool Enabled { get; }
}
