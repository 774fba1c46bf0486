/*
 * Enumerable set of fields that also knows the data object it belongs to.
 */
using System.Collections.Generic;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Contracts.ObjectProperties
{
    public interface IFieldCollection : IEnumerable<IDatabaseField>
    {
        IDatabaseDataObject Parent { get; }

        IEnumerable<IDatabaseField> Fields { get; }
    }
}
