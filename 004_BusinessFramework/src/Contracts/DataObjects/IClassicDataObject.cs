/*
 * Contract for data objects that expose their identifier as an untyped object.
 */
namespace BusinessFramework.Contracts.DataObjects;

public interface IClassicDataObject
{
    object GetId();
}
