/*
 * Contract for an object that exposes a linked object of any type.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    public interface ILinkable
    {
        object GetLinkedObject();
    }
}
