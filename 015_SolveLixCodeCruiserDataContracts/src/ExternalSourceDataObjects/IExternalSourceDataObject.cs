using SolveLix.CodeCruiser.Data.Contracts.DataObjects;

namespace SolveLix.CodeCruiser.Data.Contracts.ExternalSourceDataObjects
{
    /// <summary>
    /// Data object whose data comes from an external system instead of the application database.
    /// </summary>
    public interface IExternalSourceDataObject : IDataObject
    {
    }
}
