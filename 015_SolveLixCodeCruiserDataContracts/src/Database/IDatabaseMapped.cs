/*
 * Exposes database mapping settings; the generic form narrows them to a specific settings type and
 * makes them settable, hiding the read-only base property.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.Contracts.Database
{
    public interface IDatabaseMapped<TSettings> : IDatabaseMapped where TSettings : IDatabaseObjectSettings
    {
        new TSettings DatabaseMapping { get; set; }
    }

    public interface IDatabaseMapped
    {
        IDatabaseObjectSettings DatabaseMapping { get; }
    }
}
