/*
 * Contract with a single parameterless Initialize call.
 */
namespace BusinessFramework.Client.Contracts.Services
{
    public interface ISessionInitializeService
    {
        void Initialize();
    }
}
