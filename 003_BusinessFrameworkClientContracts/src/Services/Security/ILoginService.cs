/*
 * Logs in on the given session and reports the outcome as a bool.
 */
using BusinessFramework.Client.Contracts.Connection;

namespace BusinessFramework.Client.Contracts.Services.Security
{
    public interface ILoginService
    {
        bool Login(ISession session);
    }
}
