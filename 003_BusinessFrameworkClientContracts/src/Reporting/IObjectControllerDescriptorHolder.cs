/*
 * Contract for registering an object controller descriptor for a classic data object type with a
 * given id type.
 */
using BusinessFramework.Contracts.DataObjects;

namespace BusinessFramework.Client.Contracts.Reporting
{
    public interface IObjectControllerDescriptorHolder
    {
        void AddDescriptor<T, TId>(IObjectControllerDescriptor<T> descriptor) where T : IClassicDataObject<TId>;
    }
}
