using System.Collections;
using SolveLix.Database.Contracts.ObjectProperties;
using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.ObjectProperties;

/// <summary>
/// An ordered list of fields of one data object, compared as one property value.
/// </summary>
public sealed class FieldCollection(IDatabaseDataObject parent, IDatabaseField[] fields) : IFieldCollection
{
    public IDatabaseDataObject Parent { get; } = parent;

    public IEnumerable<IDatabaseField> Fields { get; } = fields;

    public IEnumerator<IDatabaseField> GetEnumerator() => Fields.GetEnumerator();

    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
