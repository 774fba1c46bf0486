/*
 * Contract for an object whose cache can be reloaded or cleared.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    public interface ICacheContainer
    {
        void ReloadCache();
        void ClearCache();
    }
}
