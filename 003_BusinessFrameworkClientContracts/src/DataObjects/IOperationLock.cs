namespace BusinessFramework.Client.Contracts.DataObjects
{
    /// <summary>
    /// A lock held on an operation (e.g. editing an object) by this session.
    /// </summary>
    public interface IOperationLock
    {
    }

    /// <summary>
    /// One stored setting of a session.
    /// </summary>
    public interface ISysSetting
    {
    }
}
