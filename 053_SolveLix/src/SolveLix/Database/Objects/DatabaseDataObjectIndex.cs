/*
 * An index over a parent object's fields, holding a key flag in its settings. Its field list
 * refuses duplicates. The parent is assigned through IDataObjectChild by the owning object's add
 * and remove callbacks.
 */
using SolveLix.Common.Collections;
using SolveLix.Database.Contracts.Objects;
using System.Collections;
using System.Text.Json.Serialization;

namespace SolveLix.Database.Objects;

[Serializable]
public abstract class DatabaseDataObjectIndex<TSettings, TParent, TField>(TSettings settings, params TField[] fields) : DatabaseObject<TSettings>(settings),
      IDatabaseDataObjectIndex, IDatabaseDataObjectChild<IDatabaseDataObjectIndexSettings>, IDataObjectChild
      where TSettings : DatabaseDataObjectIndexSettings, new()
      where TParent : IDatabaseDataObject
      where TField : IDatabaseField
{
    /// <summary>
    /// The params array is copied into a list, so later changes to the caller's array do not affect
    /// the index.
    /// </summary>
    private readonly List<TField> _fields = fields.ToList();
    [NonSerialized] private AdvList<TField> _indexesList;
    [NonSerialized] private IAdvList<IDatabaseField> _indexesListDecorator;

    /// <summary>
    /// Passes default settings, which is null for the class-constrained settings type, to the
    /// primary constructor.
    /// </summary>
    protected DatabaseDataObjectIndex(params TField[] fields) : this(default, fields) { }

    [JsonIgnore]
    public bool IsObjectKey => Settings.IsObjectKey;

    [JsonIgnore]
    public TParent Parent { get; internal set; }

    [JsonObjectCreationHandling(JsonObjectCreationHandling.Populate)]
    public IAdvList<TField> Fields => _indexesList ??= new AdvList<TField>(_fields, AddItemPreviewFunc);

    IDatabaseDataObject IDatabaseDataObjectChild<IDatabaseDataObjectIndexSettings>.Parent => Parent;

    /// <summary>
    /// The setter casts to TParent, so assigning an object of another type throws
    /// InvalidCastException.
    /// </summary>
    IDatabaseDataObject IDataObjectChild.ParentDataObject { get => Parent; set => Parent = (TParent) value; }

    /// <summary>
    /// A field already in the index yields false, which keeps each field at most once. For example,
    /// adding A to (A, B) yields false.
    /// </summary>
    private bool AddItemPreviewFunc(TField field)
    {
        return !_fields.Contains(field);
    }

    IDatabaseDataObjectIndexSettings IDatabaseObject<IDatabaseDataObjectIndexSettings>.Settings => Settings;
    IAdvList<IDatabaseField> IDatabaseDataObjectIndex.Fields => _indexesListDecorator ??= Fields.Decorate<TField, IDatabaseField>();

    public IEnumerator<TField> GetEnumerator()
    {
        return _fields.Cast<TField>().GetEnumerator();
    }
}
