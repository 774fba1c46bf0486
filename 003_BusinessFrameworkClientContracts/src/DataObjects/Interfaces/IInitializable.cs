/*
 * Contract for one-argument initialization plus a flag telling whether initialization has
 * happened.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    public interface IInitializable<in T>
    {
        void Initialize(T arg);
        bool Initialized { get; }
    }
}
