/*
 * Database object with settings. The generic form narrows Settings to a covariant, specific type
 * while keeping the base member.
 */
using SolveLix.Database.Contracts.Serialization;

namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseObject : IDatabaseItem, ISystemObject
    {
        IDatabaseObjectSettings Settings { get; }
    }

    public interface IDatabaseObject<out TSettings> : IDatabaseObject
    {
        new TSettings Settings { get; }
    }
}
