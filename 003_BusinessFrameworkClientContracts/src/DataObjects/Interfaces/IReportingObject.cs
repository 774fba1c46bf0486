/*
 * Contract for an object that exposes an additional name string.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.Interfaces
{
    public interface IReportingObject
    {
        string ExtraName { get; }
    }
}
