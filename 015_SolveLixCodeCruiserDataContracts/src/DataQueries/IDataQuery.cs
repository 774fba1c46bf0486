using SolveLix.CodeCruiser.Data.Contracts.Common;

namespace SolveLix.CodeCruiser.Data.Contracts.DataQueries
{
    /// <summary>
    /// A data query: an entity whose properties are paths through data objects.
    /// </summary>
    public interface IDataQuery : IEntity<IDataQueryProperty>
    {
    }
}
