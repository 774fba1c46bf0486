/*
 * A relation between a parent and a child data object, listing pairs of parent and child fields.
 * Parent and Child must be set before fields are added, because each field is checked against its
 * object.
 */
using SolveLix.Database.Contracts.Objects;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.Database.Objects;

public abstract class DatabaseDataObjectRelation<TSettings, TObj, TField> :
      DatabaseObject<TSettings>,
      IDatabaseDataObjectRelation
      where TSettings : DatabaseDataObjectRelationSettings, new()
      where TObj : IDatabaseDataObject
      where TField : IDatabaseField
{
    /// <summary>
    /// Fields starts as an empty list so AddField and ToString never see null.
    /// </summary>
    protected DatabaseDataObjectRelation(TSettings settings = null) : base(settings)
    {
        Fields = [];
    }

    public List<DatabaseDataObjectRelationField<TField>> Fields { get; }

    public TObj Parent { get; set; }

    public TObj Child { get; set; }

    IDatabaseDataObjectRelationSettings IDatabaseObject<IDatabaseDataObjectRelationSettings>.Settings => Settings;

    IEnumerable<IDatabaseDataObjectRelationField> IDatabaseDataObjectRelation.Fields => Fields;

    /// <summary>
    /// Assigning an object that is not TObj throws InvalidCastException from the cast.
    /// </summary>
    IDatabaseDataObject IDatabaseDataObjectRelation.Parent { get => Parent; set => Parent = (TObj)value; }

    IDatabaseDataObject IDatabaseDataObjectRelation.Child { get => Child; set => Child = (TObj)value; }

    void IDatabaseDataObjectRelation.AddField(IDatabaseField parentField, IDatabaseField childField)
    {
        AddField((TField)parentField, (TField)childField);
    }

    /// <summary>
    /// The parent field must be in Parent.Fields and the child field in Child.Fields, otherwise
    /// ArgumentException names the failing side. Pairs are not checked for duplicates.
    /// </summary>
    public void AddField(TField parentField, TField childField)
    {
        if (parentField is null || Parent is null || !Parent.Fields.Contains(parentField))
            throw new ArgumentException(@"Check field failed", nameof(parentField));

        if (childField is null || Child is null || !Child.Fields.Contains(childField))
            throw new ArgumentException(@"Check field failed", nameof(childField));

        Fields.Add(new DatabaseDataObjectRelationField<TField>
        {
            ChildField = childField,
            ParentField = parentField
        });
    }

    /// <summary>
    /// With parent field Id and child field OrderId, the result reads "&lt;parent&gt; (Id) &lt;-
    /// &lt;child&gt; (OrderId)", where each object prints through its own ToString.
    /// </summary>
    public override string ToString()
    {
        return $"{Parent} ({string.Join(", ", Fields.Select(x => x.ParentField.Name))}) <- {Child} ({string.Join(", ", Fields.Select(x => x.ChildField.Name))})";
    }
}
