using SolveLix.Database.Contracts.Objects;

namespace SolveLix.Database.Objects;

/// <summary>
/// The loaded objects and relations of one database; null sequences give empty lists.
/// </summary>
public abstract class DatabaseSchema<TObj, TRel, TSettings> : DatabaseObject<TSettings>, IDatabaseSchema
      where TObj : IDatabaseDataObject
      where TRel : IDatabaseDataObjectRelation
      where TSettings : DatabaseSchemaSettings, new()
{
    private readonly List<TObj> _objects;
    private readonly List<TRel> _relations;

    protected DatabaseSchema(IEnumerable<TObj> objects, IEnumerable<TRel> relations)
    {
        _objects = objects?.ToList() ?? [];
        _relations = relations?.ToList() ?? [];
    }

    public IReadOnlyCollection<TObj> Objects => _objects;

    public IReadOnlyCollection<TRel> Relations => _relations;

    IDatabaseSchemaSettings IDatabaseObject<IDatabaseSchemaSettings>.Settings => Settings;

    IReadOnlyCollection<IDatabaseDataObject> IDatabaseSchema.Objects => _objects.Cast<IDatabaseDataObject>().ToList();

    IReadOnlyCollection<IDatabaseDataObjectRelation> IDatabaseSchema.Relations => _relations.Cast<IDatabaseDataObjectRelation>().ToList();

    /// <summary>
    /// The cast throws if the object is not a TObj.
    /// </summary>
    public void Add(IDatabaseDataObject dataObject) => _objects.Add((TObj)dataObject);

    public void Add(IDatabaseDataObjectRelation relation) => _relations.Add((TRel)relation);
}
