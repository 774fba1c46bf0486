using SolveLix.CodeCruiser.Data.Contracts.Database;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.DataObjects
{
    /// <summary>
    /// A plain property stored in a database column, with the column's settings.
    /// </summary>
    public interface IPlainDataObjectPropertyDatabaseMapped : IPlainDataObjectProperty, IDatabaseMapped<IDatabaseFieldSettings>
    {
    }
}
