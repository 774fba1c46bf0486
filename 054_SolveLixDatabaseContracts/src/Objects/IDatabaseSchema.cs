/*
 * Schema with read-only views of its data objects and relations; callers extend it through the two
 * Add overloads.
 */
using System.Collections.Generic;

namespace SolveLix.Database.Contracts.Objects
{
    public interface IDatabaseSchema : IDatabaseObject<IDatabaseSchemaSettings>
    {
        IReadOnlyCollection<IDatabaseDataObject> Objects { get; }
        IReadOnlyCollection<IDatabaseDataObjectRelation> Relations { get; }

        void Add(IDatabaseDataObject dataObject);

        void Add(IDatabaseDataObjectRelation relation);
    }
}
