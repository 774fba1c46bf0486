namespace BusinessFramework.Client.Contracts.Reporting
{
    /// <summary>
    /// Describes how a report reaches the objects of type T.
    /// </summary>
    public interface IObjectControllerDescriptor<T>
    {
    }
}
