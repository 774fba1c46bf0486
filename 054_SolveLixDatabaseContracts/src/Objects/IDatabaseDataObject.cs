/*
 * Database data object exposing its key index, its fields and indexes as IAdvList lists, and flags
 * saying whether it supports relations and indexes.
 */
using SolveLix.Common.Collections;

namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseDataObject : IDatabaseObject<IDatabaseDataObjectSettings>
    {
        IDatabaseDataObjectIndex Key { get; }
        IAdvList<IDatabaseField> Fields { get; }
        IAdvList<IDatabaseDataObjectIndex> Indexes { get; }

        bool SupportRelations { get; }
        bool SupportIndexes { get; }
    }
}
