/*
 * Serializable base for tables and similar objects that own fields and indexes. Fields and Indexes
 * wrap plain backing lists with preview callbacks. Adding a field claims it by setting its parent,
 * and removing one strips it from indexes. The interface views are cached decorators over the same
 * lists, so edits through either view land in one store.
 */
using SolveLix.Common.Collections;
using SolveLix.Database.Contracts.Objects;
using System.Text.Json.Serialization;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract partial class DatabaseDataObject<TSettings, TField, TIndex>(TSettings settings = null)
      : DatabaseObject<TSettings>(settings), IDatabaseDataObject
      where TSettings : DatabaseDataObjectSettings, new()
      where TField : IDatabaseField, IDataObjectChild
      where TIndex : IDatabaseDataObjectIndex, IDataObjectChild
{
    /// <summary>
    /// These backing lists are the serialized state; the wrapper fields below are rebuilt on first
    /// access.
    /// </summary>
    private List<TIndex> _indexes;
    private List<TField> _fields;

    [NonSerialized] private AdvList<TField> _fieldsList;
    [NonSerialized] private IAdvList<IDatabaseField> _fieldsListDecorator;
    [NonSerialized] private AdvList<TIndex> _indexesList;
    [NonSerialized] private IAdvList<IDatabaseDataObjectIndex> _indexesListDecorator;

    /// <summary>
    /// The null-coalescing assignment gives an empty list when deserialization leaves the field
    /// null.
    /// </summary>
    private List<TField> FieldsColl => _fields ??= [];

    private List<TIndex> IndexesColl => _indexes ??= [];

    /// <summary>
    /// Populate makes JSON deserialization add into the existing list instead of replacing it.
    /// </summary>
    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public IAdvList<TField> Fields => _fieldsList ??= new AdvList<TField>(FieldsColl, AddFieldPreviewFunc, RemoveFieldPreviewFunc);

    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public IAdvList<TIndex> Indexes => _indexesList ??= new AdvList<TIndex>(IndexesColl, AddIndexPreviewFunc, RemoveIndexPreviewFunc);

    [JsonIgnore]
    public virtual bool SupportRelations => true;
    [JsonIgnore]
    public virtual bool SupportIndexes => true;
    [JsonIgnore]
    public bool HasKey => Key != null;

    /// <summary>
    /// Only the first index marked as the object key counts; any later key-marked index is ignored
    /// here.
    /// </summary>
    public TIndex Key => Indexes.FirstOrDefault(x => x.IsObjectKey);

    IDatabaseDataObjectSettings IDatabaseObject<IDatabaseDataObjectSettings>.Settings => Settings;

    IDatabaseDataObjectIndex IDatabaseDataObject.Key => Key;

    IAdvList<IDatabaseField> IDatabaseDataObject.Fields => _fieldsListDecorator ??= Fields.Decorate<TField, IDatabaseField>();

    IAdvList<IDatabaseDataObjectIndex> IDatabaseDataObject.Indexes => _indexesListDecorator ??= Indexes.Decorate<TIndex, IDatabaseDataObjectIndex>();

    /// <summary>
    /// A field that already has a parent yields false, so a field belongs to at most one object.
    /// </summary>
    private bool AddFieldPreviewFunc(TField field)
    {
        if (field.ParentDataObject != null)
            return false;

        field.ParentDataObject = this;

        return true;
    }

    /// <summary>
    /// Fields of the key cannot be removed. For any other field, every index loses it, and an index
    /// left with no fields is dropped. For example, removing A turns index (A, B) into (B) and
    /// deletes index (A).
    /// </summary>
    private bool RemoveFieldPreviewFunc(TField field)
    {
        if (HasKey)
            if (Key.Fields.Contains(field))
                return false;

        // A snapshot is iterated because Indexes.Remove changes the list inside the loop.
        foreach (var index in Indexes.ToArray())
        {
            index.Fields.Remove(field);

            if (index.Fields.Count == 0)
                Indexes.Remove(index);
        }

        field.ParentDataObject = null;

        return true;
    }

    private bool RemoveIndexPreviewFunc(TIndex index)
    {
        index.ParentDataObject = null;

        return true;
    }
}
