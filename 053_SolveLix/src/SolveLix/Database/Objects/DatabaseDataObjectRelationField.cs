using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

/// <summary>
/// One field pair of a relation: the child field refers to the parent field.
/// </summary>
public sealed class DatabaseDataObjectRelationField<TField> : IDatabaseDataObjectRelationField
      where TField : IDatabaseField
{
    public TField ChildField { get; init; }

    public TField ParentField { get; init; }

    IDatabaseField IDatabaseDataObjectRelationField.ChildField => ChildField;

    IDatabaseField IDatabaseDataObjectRelationField.ParentField => ParentField;
}
